using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public DevExpress.XtraEditors.Controls.EditorButtonCollection Buttons { get; }
        public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items { get; }
        public DevExpress.XtraEditors.Controls.TextEditStyles TextEditStyle { get; set; }
    }
}
