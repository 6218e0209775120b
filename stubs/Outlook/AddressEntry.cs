using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface AddressEntry
    {
        string Address { get; set; }
        AddressEntries Members { get; }
        string Name { get; set; }
        string Type { get; set; }
    }
}
