using System.Collections;
using System.Text;
using System;

namespace Network.DNS
{
    public partial class DnsResolver
    {
        public string[] DnsServers { get; set; }
    }
}
