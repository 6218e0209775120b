using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class ProgressEventArgs : EventArgs { public int Counter; }
}
