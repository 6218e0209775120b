using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonsTextLocation { Center }
}
