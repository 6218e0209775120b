using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum ObjectStateEnum { adStateOpen=1 }
}
