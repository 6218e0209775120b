using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraTab
{
    public partial class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { }
        public XtraTabPage Page { get; }
    }
}
