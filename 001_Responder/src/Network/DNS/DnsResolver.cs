using System;
using System.Collections;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;

namespace Network.DNS
{
	/// <summary>
	/// Finds the mail exchangers of a domain through the DNS servers in DnsServers; the queries
	/// are handed on to DnsClient.
	/// </summary>
	public class DnsResolver
	{
		/// <summary>
		/// Primary and secondary server, filled with the system's own; "" where it has fewer.
		/// </summary>
		public string[] DnsServers;

		public DnsResolver()
		{
			ArrayList servers = new ArrayList();
			foreach (NameServer server in NameServer.ResolveNameServers(true, false))
			{
				servers.Add(server.Address);
			}
			while (servers.Count < 2)
			{
				servers.Add("");
			}
			DnsServers = (string[])servers.ToArray(typeof(string));
		}

		/// <summary>
		/// The MX hosts of the domain, the most preferred first; the domain itself when it has
		/// none (RFC 5321, 5.1).
		/// </summary>
		public string[] GetMailExchangers(string domain)
		{
			NameServer[] servers = DnsServers.Where(s => s != null && s.Length > 0).Select(s => new NameServer(IPAddress.Parse(s))).ToArray();
			if (servers.Length == 0)
				throw new Exception("No DNS server is set.");
			LookupClient client = new LookupClient(new LookupClientOptions(servers) { UseCache = false });
			string[] hosts = client.Query(domain, QueryType.MX).Answers.MxRecords()
				.OrderBy(r => r.Preference).Select(r => r.Exchange.Value.TrimEnd('.')).ToArray();
			return hosts.Length > 0 ? hosts : new string[] { domain };
		}
	}
}
