using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class ProgressBox : UserControl
    {
        public int Maximum;
        public int Value;
        public int MaximumTS { get; set; }
        public int ValueTS { get; set; }
        public string StatusTS { get; set; }
        public Label labelStatus;
    }
}
