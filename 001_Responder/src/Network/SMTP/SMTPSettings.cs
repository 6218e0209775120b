using System;

namespace Network.SMTP
{
	/// <summary>
	/// How mail is sent: through one relay server, or straight to the mail exchanger (MX) of each
	/// recipient's domain, found through the DNS servers below.
	/// </summary>
	[Serializable]
	public class SMTPSettings
	{
		public bool UseRelay;
		public string RelayHost = "";
		public int RelayPort = 25;
		/// <summary>
		/// How many messages are sent at the same time.
		/// </summary>
		public int ThreadsCount = 5;
		/// <summary>
		/// Take the DNS servers from the system's network settings at each start.
		/// </summary>
		public bool DnsFromTcpIp = true;
		public string PrimaryDNS = "";
		public string SecondaryDNS = "";
		/// <summary>
		/// Minimize the main window to the tray.
		/// </summary>
		public bool HideToTray;

		public int MaxThreadsLimit
		{
			get { return 10; }
		}
	}
}
