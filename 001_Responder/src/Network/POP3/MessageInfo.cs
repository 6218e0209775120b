using System;

namespace Network.POP3
{
	/// <summary>
	/// A message in the mailbox: its number in this session, its unique id (UIDL), which stays
	/// the same across sessions, and its size in bytes.
	/// </summary>
	public class MessageInfo
	{
		public int ID;
		public string SUID;
		public int Size;
	}
}
