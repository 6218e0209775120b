// Stands in for DevExpress GridOptionsSelection (not served): whether the focused cell is marked apart from its row.
namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsSelection
	{
		private GridView view;
		private bool enableAppearanceFocusedCell = true;

		internal GridOptionsSelection(GridView view)
		{
			this.view = view;
		}

		public bool EnableAppearanceFocusedCell
		{
			get { return enableAppearanceFocusedCell; }
			set
			{
				enableAppearanceFocusedCell = value;
				view.ApplyOptions();
			}
		}
	}
}
