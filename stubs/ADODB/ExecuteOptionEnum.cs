// Stands in for ADO's ExecuteOptionEnum (COM type library): the members the code names.
using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ExecuteOptionEnum { adExecuteNoRecords=128 }
}
