// Stands in for DevExpress ItemClickEventArgs (not served): the clicked item and the link it was clicked through.
using System;

namespace DevExpress.XtraBars
{
	public class ItemClickEventArgs : EventArgs
	{
		private BarItem item;
		private BarItemLink link;

		public ItemClickEventArgs(BarItem item, BarItemLink link)
		{
			this.item = item;
			this.link = link;
		}

		public BarItem Item
		{
			get { return item; }
		}

		public BarItemLink Link
		{
			get { return link; }
		}
	}
}
