using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class Email
    {
        public Email() { }
        public Email(string mime) { }
        public int ID;
        public string SUID;
        public DateTime Date;
        public string Mime;
        public int Processed;
        public int SMTPCode;
        public string SMTPMessage;
        public string SMTPLog;
        public DateTime LastAttempt;
        public int MessageID;
        public string Account;
        public string From;
        public string Subject;
        public string Body;
        public CDO.Message Message;
        public Contact Contact;
        public EmailInfo EmailInfo;
        public void Parse(string mime) { throw new NotImplementedException(); }
        public void GetCustomFields() { throw new NotImplementedException(); }
        public string FillFieldsIn(string text) { throw new NotImplementedException(); }
    }
}
