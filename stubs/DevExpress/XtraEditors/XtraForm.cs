using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public partial class XtraForm : Form
    {
        public DevExpress.Utils.AppearanceObject Appearance { get; }
    }
}
