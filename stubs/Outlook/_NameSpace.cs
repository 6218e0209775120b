using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface _NameSpace
    {
        AddressLists AddressLists { get; }
    }
}
