// Stands in for DevExpress BarStaticItem (not served): a text that fills the free width of its bar, as a status label.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarStaticItem : BarItem
	{
		private StringAlignment textAlignment = StringAlignment.Center;

		public StringAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				UpdateLinks();
			}
		}

		internal override BarItemLink CreateLink()
		{
			ToolStripStatusLabel label = new ToolStripStatusLabel();
			label.Spring = true;
			return new BarItemLink(this, label);
		}

		internal override void UpdateLink(BarItemLink link)
		{
			base.UpdateLink(link);
			link.ToolItem.TextAlign = textAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
				: textAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
		}
	}
}
