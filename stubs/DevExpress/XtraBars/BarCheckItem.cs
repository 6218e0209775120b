// Stands in for DevExpress BarCheckItem (not served): a button that keeps a checked state, turned over on each click.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarCheckItem : BarButtonItem
	{
		private bool isChecked;

		public bool Checked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				UpdateLinks();
			}
		}

		internal override void UpdateLink(BarItemLink link)
		{
			base.UpdateLink(link);
			((ToolStripMenuItem)link.ToolItem).Checked = isChecked;
		}

		internal override void OnClick(BarItemLink link)
		{
			Checked = !isChecked;
			base.OnClick(link);
		}
	}
}
