using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface AddressLists : System.Collections.IEnumerable
    {
        int Count { get; }
        AddressList Item(object Index);
    }
}
