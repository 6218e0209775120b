using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class ControlNavigator : Control
    {
        public DevExpress.Utils.DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public NavigatorButtonsTextLocation TextLocation { get; set; }
        public string ToolTip { get; set; }
        public DevExpress.Utils.ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
    }
}
