// Stands in for DevExpress RibbonQuickAccessToolbar (not served): the links shown first in the ribbon.
using DevExpress.XtraBars;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonQuickAccessToolbar
	{
		private BarItemLinkCollection itemLinks = new BarItemLinkCollection();

		internal RibbonQuickAccessToolbar()
		{
		}

		public bool ShowCustomizeItem { get; set; }

		public BarItemLinkCollection ItemLinks
		{
			get { return itemLinks; }
		}
	}
}
