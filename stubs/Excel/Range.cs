using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface Range : System.Collections.IEnumerable
    {
        object this[object RowIndex, object ColumnIndex] { get; set; }
        object Value2 { get; set; }
    }
}
