using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class MoveRecipientsDlg : Form
    {
        public DialogResult Open(Recipient[] recipients, List list) { throw new NotImplementedException(); }
    }
}
