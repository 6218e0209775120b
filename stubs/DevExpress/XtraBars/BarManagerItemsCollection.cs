// Stands in for DevExpress BarManagerItemsCollection (not served): the items a bar manager owns.
using System.Collections;

namespace DevExpress.XtraBars
{
	public class BarManagerItemsCollection
	{
		private ArrayList items = new ArrayList();

		public void AddRange(BarItem[] items)
		{
			this.items.AddRange(items);
		}
	}
}
