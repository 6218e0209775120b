using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn : Component
    {
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
    }
}
