using System;
using System.Runtime.InteropServices;

namespace CDO
{
    public partial class MessageClass : Message
    {
    }
}
