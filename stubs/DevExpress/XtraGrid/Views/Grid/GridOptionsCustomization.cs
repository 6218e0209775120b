// Stands in for DevExpress GridOptionsCustomization (not served): filtering and grouping by the user, which this grid never offers.
namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsCustomization
	{
		public bool AllowFilter { get; set; }

		public bool AllowGroup { get; set; }
	}
}
