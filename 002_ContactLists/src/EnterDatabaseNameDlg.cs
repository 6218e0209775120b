using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class EnterDatabaseNameDlg : Form
    {
        public string DatabaseName;
        public string DatabasePath;
        public DialogResult Open() { throw new NotImplementedException(); }
    }
}
