using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class SplitListWizard : Form
    {
        public DialogResult Open() { throw new NotImplementedException(); }
    }
}
