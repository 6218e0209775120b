using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit : Control
    {
        public DevExpress.XtraEditors.Repository.RepositoryItemTextEdit Properties { get; }
    }
}
