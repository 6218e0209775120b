using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface _Workbook
    {
        Sheets Worksheets { get; }
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }
}
