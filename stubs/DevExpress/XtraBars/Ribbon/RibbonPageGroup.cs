using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonPageGroup : Component
    {
        public DevExpress.XtraBars.BarItemLinkCollection ItemLinks { get; }
        public string Name { get; set; }
        public bool ShowCaptionButton { get; set; }
    }
}
