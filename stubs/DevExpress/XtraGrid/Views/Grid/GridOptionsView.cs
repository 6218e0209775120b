// Stands in for DevExpress GridOptionsView (not served): the group panel, which this grid never shows.
namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; }
	}
}
