using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists.Import.Outlook
{
    public partial class ImportOutlookWizard : Form
    {
        public DialogResult Open(ListsManager manager) { throw new NotImplementedException(); }
    }
}
