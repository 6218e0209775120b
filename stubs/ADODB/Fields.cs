using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public interface Fields : System.Collections.IEnumerable
    {
        int Count { get; }
        Field this[object Index] { get; }
    }
}
