using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit : RepositoryItem { }
}
