// Stands in for ADO's AffectEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum AffectEnum { adAffectCurrent=1 }
}
