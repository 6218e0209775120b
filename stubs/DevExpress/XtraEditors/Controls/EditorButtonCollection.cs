using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButtonCollection { public void AddRange(EditorButton[] buttons) { } }
}
