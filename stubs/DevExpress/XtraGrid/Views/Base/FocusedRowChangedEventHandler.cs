// Stands in for DevExpress FocusedRowChangedEventHandler (not served).
namespace DevExpress.XtraGrid.Views.Base
{
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}
