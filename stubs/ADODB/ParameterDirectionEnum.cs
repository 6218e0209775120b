// Stands in for ADO's ParameterDirectionEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ParameterDirectionEnum { adParamInput=1 }
}
