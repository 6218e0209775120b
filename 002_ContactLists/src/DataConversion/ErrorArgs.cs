using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class ErrorArgs : EventArgs { public string Message; }
}
