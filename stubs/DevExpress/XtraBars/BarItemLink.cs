// Stands in for DevExpress BarItemLink (not served): one place where a bar item shows, as a ToolStrip item that raises the item's ItemClick.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarItemLink
	{
		private BarItem item;
		internal ToolStripItem ToolItem;
		internal ToolStripSeparator Separator;
		internal bool Large;

		internal BarItemLink(BarItem item, ToolStripItem toolItem)
		{
			this.item = item;
			ToolItem = toolItem;
			toolItem.Click += new EventHandler(toolItem_Click);
		}

		public BarItem Item
		{
			get { return item; }
		}

		private void toolItem_Click(object sender, EventArgs e)
		{
			item.OnClick(this);
		}
	}
}
