using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraGrid.Columns
{
    public partial class OptionsColumn
    {
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
        public bool ShowCaption { get; set; }
    }
}
