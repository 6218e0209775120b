using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex) { }
    }
}
