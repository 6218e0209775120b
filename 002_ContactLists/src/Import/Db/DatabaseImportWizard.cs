using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists.Import.DB
{
    public partial class DatabaseImportWizard : Form
    {
        public DialogResult Open(ListsManager manager) { throw new NotImplementedException(); }
    }
}
