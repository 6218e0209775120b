using System;
using System.Runtime.InteropServices;

namespace CDO
{
    public interface BodyPart
    {
        string Charset { get; set; }
    }
}
