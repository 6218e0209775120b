using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit : TextEdit
    {
        public new DevExpress.XtraEditors.Repository.RepositoryItemComboBox Properties { get; }
        public int SelectedIndex { get; set; }
        public object SelectedItem { get; set; }
    }
}
