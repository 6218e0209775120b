using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class SMTPSettings
    {
        public int ThreadsCount;
        public int MaxThreadsLimit;
        public bool DnsFromTcpIp;
        public string PrimaryDNS;
        public string SecondaryDNS;
        public bool HideToTray;
    }
}
