using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum AffectEnum { adAffectCurrent=1 }
}
