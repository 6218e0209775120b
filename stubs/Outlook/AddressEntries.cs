using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface AddressEntries : System.Collections.IEnumerable
    {
        int Count { get; }
        AddressEntry Item(object Index);
    }
}
