using System;
using System.Collections;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace Network.POP3
{
	/// <summary>
	/// A POP3 session (RFC 1939): sign in, list the messages with their unique ids and sizes,
	/// retrieve and delete them, quit. The connection is SSL from the start when useSSL is set.
	/// </summary>
	public class POP3Engine
	{
		public enum RetrieveMessageStatus { Success, MessageTooBig, Error }

		/// <summary>
		/// The MessageInfo of each message, filled by Signin.
		/// </summary>
		public ArrayList Messages = new ArrayList();
		public POP3Reply Pop3Reply = new POP3Reply();

		private string user;
		private string password;
		private string host;
		private int port;
		private bool useSSL;
		private TcpClient client;
		private StreamReader reader;
		private StreamWriter writer;

		public POP3Engine(string user, string password, string host, int port, bool useSSL)
		{
			this.user = user;
			this.password = password;
			this.host = host;
			this.port = port;
			this.useSSL = useSSL;
		}

		/// <summary>
		/// Connects, signs in and lists the mailbox. On false, Pop3Reply.Message tells why: null
		/// when the server can't be reached, "Permission denied\r\n" when the user or password is
		/// refused, "Empty Mailbox" when there is no mail, otherwise the server's reply.
		/// </summary>
		public bool Signin()
		{
			try
			{
				client = new TcpClient(host, port);
				client.ReceiveTimeout = 60000;
				client.SendTimeout = 60000;
				Stream stream = client.GetStream();
				if (useSSL)
				{
					SslStream sslStream = new SslStream(stream);
					sslStream.AuthenticateAsClient(host);
					stream = sslStream;
				}
				reader = new StreamReader(stream, Encoding.UTF8);
				writer = new StreamWriter(stream, new UTF8Encoding(false));
				writer.NewLine = "\r\n";
				writer.AutoFlush = true;
			}
			catch (Exception)
			{
				return false;
			}

			try
			{
				if (!Command(null))
					return false;
				if (!Command("USER " + user) || !Command("PASS " + password))
				{
					Pop3Reply.Message = "Permission denied\r\n";
					return false;
				}

				if (!Command("UIDL"))
					return false;
				foreach (string line in ReadLines())
				{
					string[] words = line.Split(' ');
					MessageInfo messageInfo = new MessageInfo();
					messageInfo.ID = int.Parse(words[0]);
					messageInfo.SUID = words[1];
					Messages.Add(messageInfo);
				}

				if (!Command("LIST"))
					return false;
				foreach (string line in ReadLines())
				{
					string[] words = line.Split(' ');
					int id = int.Parse(words[0]);
					foreach (MessageInfo messageInfo in Messages)
					{
						if (messageInfo.ID == id)
							messageInfo.Size = int.Parse(words[1]);
					}
				}
			}
			catch (IOException e)
			{
				Pop3Reply.Message = e.Message;
				return false;
			}

			if (Messages.Count == 0)
			{
				Pop3Reply.Message = "Empty Mailbox";
				return false;
			}
			return true;
		}

		public int GetEmailSize(int id)
		{
			foreach (MessageInfo messageInfo in Messages)
			{
				if (messageInfo.ID == id)
					return messageInfo.Size;
			}
			return 0;
		}

		/// <summary>
		/// The whole message, as the server keeps it, with CRLF line ends.
		/// </summary>
		public RetrieveMessageStatus RetrieveMessage(int id, ref string message)
		{
			try
			{
				if (!Command("RETR " + id))
					return RetrieveMessageStatus.Error;
				StringBuilder text = new StringBuilder();
				foreach (string line in ReadLines())
				{
					text.Append(line).Append("\r\n");
				}
				message = text.ToString();
				return RetrieveMessageStatus.Success;
			}
			catch (IOException e)
			{
				Pop3Reply.Message = e.Message;
				return RetrieveMessageStatus.Error;
			}
		}

		/// <summary>
		/// Marks the message; the server deletes it when the session ends with Quit.
		/// </summary>
		public void DeleteMessage(int id)
		{
			Command("DELE " + id);
		}

		public void Quit()
		{
			if (client == null)
				return;
			try
			{
				Command("QUIT");
			}
			finally
			{
				client.Close();
				client = null;
			}
		}

		/// <summary>
		/// Sends the command (none for the greeting) and reads the one-line reply; true on +OK.
		/// </summary>
		private bool Command(string command)
		{
			if (command != null)
				writer.WriteLine(command);
			string reply = reader.ReadLine();
			if (reply == null)
				throw new IOException("The server closed the connection.");
			Pop3Reply.Message = reply;
			return reply.StartsWith("+OK");
		}

		/// <summary>
		/// The lines of a multi-line reply up to the closing ".", with the doubled leading dots
		/// made single again.
		/// </summary>
		private ArrayList ReadLines()
		{
			ArrayList lines = new ArrayList();
			string line;
			while ((line = reader.ReadLine()) != ".")
			{
				if (line == null)
					throw new IOException("The server closed the connection.");
				lines.Add(line.StartsWith(".") ? line.Substring(1) : line);
			}
			return lines;
		}
	}
}
