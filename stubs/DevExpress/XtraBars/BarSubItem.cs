// Stands in for DevExpress BarSubItem (not served): a menu whose links open its own drop-down of item links.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarSubItem : BarItem
	{
		private ToolStripDropDownMenu dropDown = new ToolStripDropDownMenu();
		private BarItemLinkCollection itemLinks;
		private LinksInfo linksPersistInfo;

		public event EventHandler Popup;

		public BarSubItem()
		{
			itemLinks = new BarItemLinkCollection(dropDown.Items);
			linksPersistInfo = new LinksInfo(itemLinks);
			dropDown.Opening += new CancelEventHandler(dropDown_Opening);
		}

		public BarItemLinkCollection ItemLinks
		{
			get { return itemLinks; }
		}

		public LinksInfo LinksPersistInfo
		{
			get { return linksPersistInfo; }
		}

		internal override BarItemLink CreateLink()
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem();
			menuItem.DropDown = dropDown;
			return new BarItemLink(this, menuItem);
		}

		private void dropDown_Opening(object sender, CancelEventArgs e)
		{
			if (Popup != null)
			{
				Popup(this, EventArgs.Empty);
			}
		}
	}
}
