// Stands in for DevExpress RepositoryItemCollection (not served): the editor settings a grid owns.
using System.Collections;

namespace DevExpress.XtraGrid
{
	public class RepositoryItemCollection
	{
		private ArrayList items = new ArrayList();

		public void AddRange(DevExpress.XtraEditors.Repository.RepositoryItem[] items)
		{
			this.items.AddRange(items);
		}
	}
}
