using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public interface Parameters : System.Collections.IEnumerable
    {
        void Append(object Object);
        Parameter this[object Index] { get; }
    }
}
