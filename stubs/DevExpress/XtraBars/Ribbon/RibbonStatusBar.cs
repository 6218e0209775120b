// Stands in for DevExpress RibbonStatusBar (not served): a StatusStrip showing its item links.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonStatusBar : StatusStrip
	{
		private BarItemLinkCollection itemLinks;

		public RibbonStatusBar()
		{
			itemLinks = new BarItemLinkCollection(base.Items);
		}

		public RibbonControl Ribbon { get; set; }

		public BarItemLinkCollection ItemLinks
		{
			get { return itemLinks; }
		}
	}
}
