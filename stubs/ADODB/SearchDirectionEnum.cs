using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum SearchDirectionEnum { adSearchForward=1 }
}
