using System;

namespace Common
{
	/// <summary>
	/// A POP3 mailbox that an autoresponder loads its mail from.
	/// </summary>
	[Serializable]
	public class Account
	{
		public string Name;
		public string User;
		public string Password;
		public string Host;
		public int Port = 110;
		public bool UseSSL;
		public bool Checked = true;
		public bool LeaveMessagesOnServer;
	}
}
