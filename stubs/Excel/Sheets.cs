using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface Sheets : System.Collections.IEnumerable
    {
        int Count { get; }
        object get_Item(object Index);
    }
}
