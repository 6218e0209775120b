using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { }
    }
}
