using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class SimpleButton : Control
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; }
        public object ImageList { get; set; }
        public ImageLocation ImageLocation { get; set; }
    }
}
