// Stands in for DevExpress RibbonControl (not served): a MenuStrip that shows the quick access toolbar's links, the groups of its pages, and the page header links, in rows as wide as the control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonControl : MenuStrip, ISupportInitialize
	{
		private ToolStripSeparator toolbarEnd = new ToolStripSeparator();
		private ToolStripSeparator pagesEnd = new ToolStripSeparator();
		private BarButtonItem expandCollapseItem = new BarButtonItem();
		private RibbonBarItems items = new RibbonBarItems();
		private BarItemLinkCollection pageHeaderItemLinks;
		private RibbonPageCollection pages;
		private RibbonQuickAccessToolbar toolbar;

		public RibbonControl()
		{
			LayoutStyle = ToolStripLayoutStyle.Flow;
			toolbarEnd.Available = false;
			pagesEnd.Available = false;
			base.Items.Add(toolbarEnd);
			base.Items.Add(pagesEnd);
			toolbar = new RibbonQuickAccessToolbar();
			toolbar.ItemLinks.Attach(base.Items, toolbarEnd);
			pageHeaderItemLinks = new BarItemLinkCollection(base.Items);
			pageHeaderItemLinks.Alignment = ToolStripItemAlignment.Right;
			pages = new RibbonPageCollection(this);
		}

		public Image ApplicationIcon { get; set; }

		public int MaxItemId { get; set; }

		public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

		public bool ShowToolbarCustomizeItem { get; set; }

		public RibbonStatusBar StatusBar { get; set; }

		public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }

		public BarButtonItem ExpandCollapseItem
		{
			get { return expandCollapseItem; }
		}

		public new RibbonBarItems Items
		{
			get { return items; }
		}

		public BarItemLinkCollection PageHeaderItemLinks
		{
			get { return pageHeaderItemLinks; }
		}

		public RibbonPageCollection Pages
		{
			get { return pages; }
		}

		public RibbonQuickAccessToolbar Toolbar
		{
			get { return toolbar; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Shows the group's links after those of the groups shown before it.
		/// </summary>
		internal void ShowGroup(RibbonPageGroup group)
		{
			group.ItemLinks.Attach(base.Items, pagesEnd);
		}
	}
}
