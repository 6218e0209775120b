using System;

namespace Network.POP3
{
	/// <summary>
	/// The text of the server's last reply line, or the reason why signing in failed.
	/// </summary>
	public class POP3Reply
	{
		public string Message;
	}
}
