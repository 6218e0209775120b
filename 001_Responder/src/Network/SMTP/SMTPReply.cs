using System;

namespace Network.SMTP
{
	/// <summary>
	/// A server's reply: its three-digit code ("250") and its text. Code is "" when no server
	/// replied; Message then tells why.
	/// </summary>
	public class SMTPReply
	{
		public string Code;
		public int IntCode;
		public string Message;

		public SMTPReply(string code, string message)
		{
			Code = code;
			int.TryParse(code, out IntCode);
			Message = message;
		}
	}
}
