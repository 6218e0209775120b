using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Custom }
}
