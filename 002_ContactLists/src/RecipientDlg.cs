using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class RecipientDlg : Form
    {
        public Recipient recipient;
        public DialogResult New() { throw new NotImplementedException(); }
        public DialogResult Edit(Recipient recipient) { throw new NotImplementedException(); }
    }
}
