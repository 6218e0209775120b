// Stands in for DevExpress ViewRepositoryCollection (not served): the views a grid owns.
using System.Collections;

namespace DevExpress.XtraGrid
{
	public class ViewRepositoryCollection
	{
		private ArrayList views = new ArrayList();

		public void AddRange(DevExpress.XtraGrid.Views.Base.BaseView[] views)
		{
			this.views.AddRange(views);
		}
	}
}
