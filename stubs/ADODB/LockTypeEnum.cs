using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum LockTypeEnum { adLockReadOnly=1, adLockOptimistic=3 }
}
