using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Skin }
}
