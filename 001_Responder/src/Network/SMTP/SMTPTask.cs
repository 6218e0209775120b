using System;
using System.Text;

namespace Network.SMTP
{
	/// <summary>
	/// One message to send, and after sending, the server's last reply and the transcript.
	/// Tag is the caller's own.
	/// </summary>
	public class SMTPTask
	{
		public string From;
		public string Rcpt;
		public string DomainForHELO;
		public string Message;
		public object Tag;
		public StringBuilder Log = new StringBuilder();
		public SMTPReply Reply;
	}
}
