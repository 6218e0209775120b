using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraTab
{
    public partial class XtraTabControl : TabControl
    {
        public object Images { get; set; }
        public XtraTabPage SelectedTabPage { get; set; }
        public XtraTabPageCollection TabPages { get; }
        public event TabPageChangedEventHandler SelectedPageChanged;
    }
}
