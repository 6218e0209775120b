// Stands in for DevExpress XtraTabPage (not served): a TabPage with an image (kept; tab headers show text only).
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage
	{
		public Image Image { get; set; }
	}
}
