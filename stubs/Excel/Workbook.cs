using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface Workbook : _Workbook
    {
    }
}
