using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView : BaseView
    {
        public DevExpress.XtraGrid.Columns.GridColumnCollection Columns { get; }
        public int FocusedRowHandle { get; set; }
        public object GetRow(int rowHandle) { throw new NotImplementedException(); }
        public event FocusedRowChangedEventHandler FocusedRowChanged;
    }
}
