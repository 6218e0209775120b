using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }
        Range Cells { get; }
    }
}
