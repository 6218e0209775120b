using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists.Extract
{
    public partial class ExtractExactNumberWizard : Form
    {
        public DialogResult Open() { throw new NotImplementedException(); }
    }
}
