using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class ImageComboBoxItemCollection { public void AddRange(ImageComboBoxItem[] items) { } }
}
