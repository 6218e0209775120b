using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior { public bool Editable { get; set; } }
}
