using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class InitProgressEventArgs : EventArgs { public int Min; public int Max; }
}
