// Stands in for DevExpress BarButtonItem (not served): a button; with a drop-down control its links open that popup menu.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarButtonItem : BarItem
	{
		private PopupControl dropDownControl;

		public bool ActAsDropDown { get; set; }

		public BarButtonStyle ButtonStyle { get; set; }

		public PopupControl DropDownControl
		{
			get { return dropDownControl; }
			set
			{
				dropDownControl = value;
				UpdateLinks();
			}
		}

		internal override BarItemLink CreateLink()
		{
			return new BarButtonItemLink(this, new ToolStripMenuItem());
		}

		internal override void UpdateLink(BarItemLink link)
		{
			base.UpdateLink(link);
			PopupMenu popupMenu = dropDownControl as PopupMenu;
			if (popupMenu != null)
			{
				((ToolStripMenuItem)link.ToolItem).DropDown = popupMenu.Menu;
			}
		}
	}
}
