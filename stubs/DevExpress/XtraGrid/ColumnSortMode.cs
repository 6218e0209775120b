// Stands in for DevExpress ColumnSortMode (not served).
namespace DevExpress.XtraGrid
{
	public enum ColumnSortMode { Default, Custom }
}
