using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class Sender
    {
        public static SMTPSettings smtpSettings;
    }
}
