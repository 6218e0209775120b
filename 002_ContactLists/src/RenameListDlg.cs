using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class RenameListDlg : Form
    {
        public string ListNewName;
        public DialogResult Open(List list) { throw new NotImplementedException(); }
    }
}
