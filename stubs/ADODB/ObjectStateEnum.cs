// Stands in for ADO's ObjectStateEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ObjectStateEnum { adStateOpen=1 }
}
