// Stands in for ADO's SearchDirectionEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum SearchDirectionEnum { adSearchForward=1 }
}
