using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; }
    }
}
