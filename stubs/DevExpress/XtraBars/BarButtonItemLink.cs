// Stands in for DevExpress BarButtonItemLink (not served): the link of a button, which can open the button's drop-down menu.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarButtonItemLink : BarItemLink
	{
		internal BarButtonItemLink(BarButtonItem item, ToolStripMenuItem toolItem)
			: base(item, toolItem)
		{
		}

		/// <summary>
		/// Opens the drop-down menu of the button under this link.
		/// </summary>
		public void ShowPopup()
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem)ToolItem;
			if (menuItem.HasDropDownItems)
			{
				menuItem.ShowDropDown();
			}
		}
	}
}
