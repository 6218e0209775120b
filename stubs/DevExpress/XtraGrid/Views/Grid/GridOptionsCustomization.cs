using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsCustomization { public bool AllowFilter { get; set; } public bool AllowGroup { get; set; } }
}
