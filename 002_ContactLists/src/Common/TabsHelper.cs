using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    // ---- helpers / data ----
    public partial class TabsHelper
    {
        public TabsHelper(Form form, DevExpress.XtraTab.XtraTabControl tabControl, Panel panel) { }
        public string curTabName;
    }
}
