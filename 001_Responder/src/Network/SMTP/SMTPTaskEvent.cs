using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public delegate void SMTPTaskEvent(SMTPTask smtpTask);
}
