using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ExecuteOptionEnum { adExecuteNoRecords=128 }
}
