using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars.Ribbon
{
    public partial class RibbonPageGroupCollection { public void AddRange(RibbonPageGroup[] groups) { } }
}
