using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }
}
