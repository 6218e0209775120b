using System;
using System.Collections;
using System.Collections.Generic;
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
			ArrayList servers = new ArrayList();
			foreach (string server in DnsServers)
			{
				if (server != null && server.Length > 0)
					servers.Add(new NameServer(IPAddress.Parse(server)));
			}
			if (servers.Count == 0)
				throw new Exception("No DNS server is set.");
			LookupClientOptions options = new LookupClientOptions((NameServer[])servers.ToArray(typeof(NameServer)));
			options.UseCache = false;
			List<int> preferences = new List<int>();
			List<string> hosts = new List<string>();
			foreach (DnsResourceRecord record in new LookupClient(options).Query(domain, QueryType.MX).Answers)
			{
				MxRecord mx = record as MxRecord;
				if (mx != null)
				{
					preferences.Add(mx.Preference);
					hosts.Add(mx.Exchange.Value.TrimEnd('.'));
				}
			}
			string[] sorted = hosts.ToArray();
			Array.Sort(preferences.ToArray(), sorted);
			return sorted.Length > 0 ? sorted : new string[] { domain };
		}
	}
}
