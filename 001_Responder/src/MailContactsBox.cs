using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class MailContactsBox : UserControl
    {
        public EmailsBox emailsBoxInbox, emailsBoxProcessed, emailsBoxOutgoing, emailsBoxSent, emailsBoxBounce, emailsBoxLoop;
        public void LoadData() { throw new NotImplementedException(); }
    }
}
