using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public class ConnectionClass : Connection
    {
        public virtual string ConnectionString { get; set; }
        public virtual int State { get; }
        public virtual void Open(string ConnectionString, string UserID, string Password, int Options) { throw new NotImplementedException(); }
        public virtual Recordset Execute(string CommandText, out object RecordsAffected, int Options) { throw new NotImplementedException(); }
        public virtual void Close() { throw new NotImplementedException(); }
    }
}
