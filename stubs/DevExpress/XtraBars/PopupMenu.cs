using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public partial class PopupMenu : PopupControl
    {
        public PopupMenu(IContainer container) { }
        public BarItemLinkCollection ItemLinks { get; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public event EventHandler Popup;
    }
}
