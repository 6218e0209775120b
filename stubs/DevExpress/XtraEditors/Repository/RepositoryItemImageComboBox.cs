using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemImageComboBox : RepositoryItem
    {
        public DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection Items { get; }
        public object SmallImages { get; set; }
    }
}
