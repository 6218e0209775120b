using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraTab
{
    public partial class XtraTabPage : TabPage
    {
        public Image Image { get; set; }
    }
}
