using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { Top }
}
