using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Network.DNS;

namespace Network.SMTP
{
	/// <summary>
	/// The SMTP dialogue (RFC 5321) that delivers one task, through the relay or to the MX
	/// servers of the recipient's domain, tried in order of preference.
	/// </summary>
	public class Sender
	{
		/// <summary>
		/// The settings that the bug report is sent with.
		/// </summary>
		public static SMTPSettings smtpSettings;

		/// <summary>
		/// Sets task.Reply to the server's last reply (250 when the message was taken) and writes
		/// the dialogue into task.Log. It does not throw: a failure is a Reply with the reason.
		/// </summary>
		public static void Send(SMTPSettings settings, SMTPTask task)
		{
			try
			{
				string[] hosts;
				int port = 25;
				if (settings.UseRelay)
				{
					hosts = new string[] { settings.RelayHost };
					port = settings.RelayPort;
				}
				else
				{
					DnsResolver resolver = new DnsResolver();
					resolver.DnsServers = new string[] { settings.PrimaryDNS, settings.SecondaryDNS };
					hosts = resolver.GetMailExchangers(Common.EmailTools.GetDomain(task.Rcpt));
				}

				foreach (string host in hosts)
				{
					try
					{
						Deliver(host, port, settings, task);
						return;
					}
					catch (SocketException e)
					{
						task.Log.AppendFormat("{0}: {1}\r\n", host, e.Message);
						task.Reply = new SMTPReply("", e.Message);
					}
				}
			}
			catch (Exception e)
			{
				task.Log.AppendFormat("{0}\r\n", e.Message);
				task.Reply = new SMTPReply("", e.Message);
			}
		}

		private static void Deliver(string host, int port, SMTPSettings settings, SMTPTask task)
		{
			using (TcpClient client = new TcpClient(host, port))
			{
				client.ReceiveTimeout = 120000;
				client.SendTimeout = 120000;
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.UTF8);
				StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
				writer.NewLine = "\r\n";
				task.Log.AppendFormat("Connected to {0}:{1}\r\n", host, port);

				if (Command(reader, writer, task, null, null) != "220")
					return;
				if (Command(reader, writer, task, "EHLO " + task.DomainForHELO, null) != "250"
					&& Command(reader, writer, task, "HELO " + task.DomainForHELO, null) != "250")
					return;
				if (Command(reader, writer, task, "MAIL FROM:<" + task.From + ">", null) != "250")
					return;
				string code = Command(reader, writer, task, "RCPT TO:<" + task.Rcpt + ">", null);
				if (code != "250" && code != "251")
					return;
				if (Command(reader, writer, task, "DATA", null) != "354")
					return;

				// Lines end in CRLF, and a line that starts with a dot gets a second one.
				StringBuilder data = new StringBuilder();
				string message = task.Message.Replace("\r\n", "\n");
				if (message.EndsWith("\n"))
					message = message.Substring(0, message.Length - 1);
				foreach (string line in message.Split('\n'))
				{
					data.Append(line.StartsWith(".") ? "." + line : line).Append("\r\n");
				}
				data.Append(".");
				task.Log.AppendFormat("> (the message, {0} characters)\r\n", data.Length);
				if (Command(reader, writer, task, data.ToString(), "") == "250")
				{
					SMTPReply reply = task.Reply;
					Command(reader, writer, task, "QUIT", null);
					task.Reply = reply;
				}
			}
		}

		/// <summary>
		/// Sends the line (none for the greeting) and reads the reply, all its lines, into
		/// task.Reply. logLine is written into the log in place of the line when it is set; ""
		/// logs nothing.
		/// </summary>
		private static string Command(StreamReader reader, StreamWriter writer, SMTPTask task, string line, string logLine)
		{
			if (line != null)
			{
				if (logLine != "")
					task.Log.AppendFormat("> {0}\r\n", logLine == null ? line : logLine);
				writer.WriteLine(line);
				writer.Flush();
			}

			StringBuilder text = new StringBuilder();
			string reply;
			do
			{
				reply = reader.ReadLine();
				if (reply == null)
					throw new SocketException((int)SocketError.ConnectionReset);
				task.Log.AppendFormat("< {0}\r\n", reply);
				if (text.Length > 0)
					text.Append("\r\n");
				text.Append(reply.Length > 4 ? reply.Substring(4) : "");
			}
			while (reply.Length > 3 && reply[3] == '-');

			task.Reply = new SMTPReply(reply.Length >= 3 ? reply.Substring(0, 3) : reply, text.ToString());
			return task.Reply.Code;
		}
	}
}
