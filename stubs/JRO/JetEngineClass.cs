using System;
using System.Runtime.InteropServices;

namespace JRO
{
    public class JetEngineClass : JetEngine
    {
        public virtual void CompactDatabase(string SourceConnection, string Destconnection) { throw new NotImplementedException(); }
    }
}
