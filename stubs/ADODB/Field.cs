using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public interface Field
    {
        object Value { get; set; }
        string Name { get; }
        DataTypeEnum Type { get; }
    }
}
