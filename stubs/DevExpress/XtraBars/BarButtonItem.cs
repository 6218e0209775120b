using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public partial class BarButtonItem : BarItem
    {
        public bool ActAsDropDown { get; set; }
        public BarButtonStyle ButtonStyle { get; set; }
        public PopupControl DropDownControl { get; set; }
    }
}
