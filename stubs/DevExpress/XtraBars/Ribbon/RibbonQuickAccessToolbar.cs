using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonQuickAccessToolbar
    {
        public DevExpress.XtraBars.BarItemLinkCollection ItemLinks { get; }
        public bool ShowCustomizeItem { get; set; }
    }
}
