using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ParameterDirectionEnum { adParamInput=1 }
}
