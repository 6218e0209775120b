using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface AddressList
    {
        AddressEntries AddressEntries { get; }
        string Name { get; }
    }
}
