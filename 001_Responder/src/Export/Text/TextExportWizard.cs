using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder.Export.Text
{
    // Responder has its own copies of other ContactLists wizards (TextImportWizard, SubscriptionWizard); Contacts.cs
    // calls `new Export.Text.TextExportWizard().Open(this /*Contacts*/, dbfilename)`, a form ContactLists' wizard lacks.
    public partial class TextExportWizard : Common.WizardBase
    {
        public DialogResult Open(Contacts contacts, string dbFileName) { throw new NotImplementedException(); }
    }
}
