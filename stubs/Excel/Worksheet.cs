using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface Worksheet : _Worksheet
    {
    }
}
