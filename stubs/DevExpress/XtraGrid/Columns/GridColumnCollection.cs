using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnCollection { public void AddRange(GridColumn[] columns) { } }
}
