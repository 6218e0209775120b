using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum CursorTypeEnum { adOpenKeyset=1, adOpenDynamic=2 }
}
