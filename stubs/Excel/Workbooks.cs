using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface Workbooks : System.Collections.IEnumerable
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru);
    }
}
