using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public partial class ItemClickEventArgs : EventArgs
    {
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
}
