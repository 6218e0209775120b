using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public delegate void ProgressCompletedHandler(object sender, EventArgs args);
}
