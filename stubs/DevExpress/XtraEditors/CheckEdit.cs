using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class CheckEdit : Control
    {
        public bool Checked { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit Properties { get; }
    }
}
