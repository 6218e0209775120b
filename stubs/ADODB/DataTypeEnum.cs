using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public enum DataTypeEnum { adInteger=3, adDate=7, adBoolean=11, adBigInt=20, adChar=129 }
}
