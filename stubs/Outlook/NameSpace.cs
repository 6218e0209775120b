using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface NameSpace : _NameSpace
    {
    }
}
