using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists.Extract
{
    public partial class ExtractFromDomainWizard : Form
    {
        public enum Modes { Domain, Name }
        public DialogResult Open(Modes mode) { throw new NotImplementedException(); }
    }
}
