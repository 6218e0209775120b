using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class SMTPTask
    {
        public string From;
        public string Rcpt;
        public string DomainForHELO;
        public string Message;
        public object Tag;
        public StringBuilder Log;
        public SMTPReply Reply;
    }
}
