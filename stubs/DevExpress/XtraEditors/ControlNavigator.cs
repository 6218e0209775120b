// Stands in for DevExpress ControlNavigator (not served): a grid's record navigator, kept hidden as the grid does by default.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public class ControlNavigator : Control
	{
		public DefaultBoolean AllowHtmlTextInToolTip { get; set; }

		public NavigatorButtonsTextLocation TextLocation { get; set; }

		public string ToolTip { get; set; }

		public ToolTipIconType ToolTipIconType { get; set; }

		public string ToolTipTitle { get; set; }
	}
}
