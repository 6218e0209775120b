using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class SMTPReply
    {
        public string Code;
        public int IntCode;
        public string Message;
    }
}
