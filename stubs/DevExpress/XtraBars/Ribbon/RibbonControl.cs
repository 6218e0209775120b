using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonControl : Control
    {
        public Image ApplicationIcon { get; set; }
        public DevExpress.XtraBars.BarButtonItem ExpandCollapseItem { get; }
        public RibbonBarItems Items { get; }
        public int MaxItemId { get; set; }
        public DevExpress.XtraBars.BarItemLinkCollection PageHeaderItemLinks { get; }
        public RibbonPageCollection Pages { get; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
    }
}
