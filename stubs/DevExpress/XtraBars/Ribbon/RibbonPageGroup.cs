// Stands in for DevExpress RibbonPageGroup (not served): a group of item links on a ribbon page.
using System.ComponentModel;
using DevExpress.XtraBars;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPageGroup : Component
	{
		private BarItemLinkCollection itemLinks = new BarItemLinkCollection();

		public RibbonPageGroup()
		{
			itemLinks.Large = true;
		}

		public string Name { get; set; }

		public bool ShowCaptionButton { get; set; }

		public BarItemLinkCollection ItemLinks
		{
			get { return itemLinks; }
		}
	}
}
