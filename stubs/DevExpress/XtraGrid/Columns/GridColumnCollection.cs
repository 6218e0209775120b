// Stands in for DevExpress GridColumnCollection (not served): the columns of a view, shown in its grid.
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumnCollection : IEnumerable
	{
		private ColumnView view;
		private ArrayList columns = new ArrayList();

		internal GridColumnCollection(ColumnView view)
		{
			this.view = view;
		}

		public void AddRange(GridColumn[] columns)
		{
			this.columns.AddRange(columns);
			view.ShowColumns();
		}

		public IEnumerator GetEnumerator()
		{
			return columns.GetEnumerator();
		}
	}
}
