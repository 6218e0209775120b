using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid
{
    public partial class RepositoryItemCollection { public void AddRange(DevExpress.XtraEditors.Repository.RepositoryItem[] items) { } }
}
