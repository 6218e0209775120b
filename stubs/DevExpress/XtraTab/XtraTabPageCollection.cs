using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraTab
{
    public partial class XtraTabPageCollection { public void AddRange(XtraTabPage[] pages) { } }
}
