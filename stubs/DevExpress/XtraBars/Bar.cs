// Stands in for DevExpress Bar (not served): a toolbar of item links, shown as a ToolStrip in its manager's dock control, in as many rows as they need.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class Bar
	{
		internal ToolStrip Strip = new ToolStrip();
		private BarItemLinkCollection itemLinks;
		private LinksInfo linksPersistInfo;
		private BarOptions optionsBar = new BarOptions();

		public Bar()
		{
			Strip.GripStyle = ToolStripGripStyle.Hidden;
			// Items that do not fit wrap into a new row: Mono's overflow drop-down does not open for them.
			Strip.LayoutStyle = ToolStripLayoutStyle.Flow;
			itemLinks = new BarItemLinkCollection(Strip.Items);
			linksPersistInfo = new LinksInfo(itemLinks);
		}

		public int BarItemHorzIndent { get; set; }

		public int DockCol { get; set; }

		public int DockRow { get; set; }

		public BarDockStyle DockStyle { get; set; }

		public string BarName
		{
			get { return Strip.Name; }
			set { Strip.Name = value; }
		}

		public string Text
		{
			get { return Strip.Text; }
			set { Strip.Text = value; }
		}

		public LinksInfo LinksPersistInfo
		{
			get { return linksPersistInfo; }
		}

		public BarOptions OptionsBar
		{
			get { return optionsBar; }
		}
	}
}
