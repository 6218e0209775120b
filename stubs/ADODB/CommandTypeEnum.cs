using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum CommandTypeEnum { adCmdText=1 }
}
