// Stands in for DevExpress RibbonBarItems (not served): the items a ribbon owns.
using System.Collections;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonBarItems
	{
		private ArrayList items = new ArrayList();

		public void AddRange(DevExpress.XtraBars.BarItem[] items)
		{
			this.items.AddRange(items);
		}
	}
}
