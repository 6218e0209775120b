using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonPage : Component
    {
        public RibbonPageGroupCollection Groups { get; }
        public string Name { get; set; }
    }
}
