using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsView { public bool ShowGroupPanel { get; set; } }
}
