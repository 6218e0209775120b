using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
