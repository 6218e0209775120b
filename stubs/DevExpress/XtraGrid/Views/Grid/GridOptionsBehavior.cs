// Stands in for DevExpress GridOptionsBehavior (not served): whether the view's cells can be edited.
namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsBehavior
	{
		private GridView view;
		private bool editable = true;

		internal GridOptionsBehavior(GridView view)
		{
			this.view = view;
		}

		public bool Editable
		{
			get { return editable; }
			set
			{
				editable = value;
				view.ApplyOptions();
			}
		}
	}
}
