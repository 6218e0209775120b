using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class AutoresponderBox : UserControl
    {
        public bool Changed;
        public void Init() { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
        public EmailMessageViewBox emailMessageViewBox;
        public MailContactsBox mailContactsBox;
    }
}
