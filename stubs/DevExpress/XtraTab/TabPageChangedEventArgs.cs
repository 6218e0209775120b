// Stands in for DevExpress TabPageChangedEventArgs (not served): the page that is shown now.
using System;

namespace DevExpress.XtraTab
{
	public class TabPageChangedEventArgs : EventArgs
	{
		private XtraTabPage page;

		public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
		{
			this.page = page;
		}

		public XtraTabPage Page
		{
			get { return page; }
		}
	}
}
