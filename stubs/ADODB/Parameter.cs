using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public interface Parameter
    {
        object Value { get; set; }
    }
}
