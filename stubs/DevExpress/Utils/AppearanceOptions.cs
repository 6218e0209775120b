using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.Utils
{
    public partial class AppearanceOptions
    {
        public bool UseFont { get; set; }
    }
}
