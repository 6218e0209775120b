// Stands in for ADO's CommandTypeEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum CommandTypeEnum { adCmdText=1 }
}
