using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class ExcelImportWizard : Form
    {
        public DialogResult Open(ListsManager manager) { throw new NotImplementedException(); }
    }
}
