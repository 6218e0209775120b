using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; }
    }
}
