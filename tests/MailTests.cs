/*
 * A class fixture runs the server script once, keeps its KEY=value output in Values, and stops the
 * servers when all tests are done. Each test's constructor empties the Maildir, so Fetch sees only
 * that test's mail. The POP3 tests write files straight into Maildir/new and read them through
 * POP3Engine. The SMTP tests send through RelayMailer, mostly by way of Send, which waits for
 * MessageSent. The MIME tests build and parse CDO.Message text without a server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using Network.POP3;
using Network.SMTP;
using Responder;
using Xunit;

namespace Tests
{
	// Mail transport against the local servers that tests/mailservers.sh starts (dovecot POP3 and
	// aiosmtpd SMTP on one mailbox), and the MIME message and address rules it rests on.
	public class MailTests : IClassFixture<MailTests.MailServers>
	{
		public class MailServers : IDisposable
		{
			public Dictionary<string, string> Values = new Dictionary<string, string>();

			public MailServers()
			{
				// Only lines containing '=' count, each split at its first '=', so a value may
				// itself hold '='. For a repeated key, the later line wins. For example,
				// "POP3_PORT=2110" gives Values["POP3_PORT"] = "2110".
				foreach (string line in Script("start").Split('\n').Where(l => l.Contains("=")))
					Values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1).Trim();
			}

			public string Dir { get { return Values["MAIL_DIR"]; } }
			public int Pop3Port { get { return int.Parse(Values["POP3_PORT"]); } }

			public SMTPSettings Relay(int port = 0)
			{
				SMTPSettings settings = new SMTPSettings();
				settings.UseRelay = true;
				settings.RelayHost = "127.0.0.1";
				// Port 0 means the script's SMTP port; any other port, such as a closed one,
				// overrides it.
				settings.RelayPort = port != 0 ? port : int.Parse(Values["SMTP_PORT"]);
				return settings;
			}

			public POP3Engine Pop3(string password = "responder")
			{
				// The user is always responder and only the password varies, so a wrong one can be
				// tried.
				return new POP3Engine("responder", password, "127.0.0.1", Pop3Port, false);
			}

			// Empties the mailbox before a test, so each sees only its own mail.
			public void Clear()
			{
				// Both new and cur are emptied, because a Maildir server moves mail it has seen
				// from new to cur.
				foreach (string file in Directory.GetFiles(Dir + "/Maildir/new").Concat(Directory.GetFiles(Dir + "/Maildir/cur")))
					File.Delete(file);
			}

			// The one mail in the mailbox, read and deleted over POP3.
			public string Fetch()
			{
				// Waits up to 50 × 100 ms, that is 5 seconds, for delivery to reach Maildir/new.
				// After that it reads message 0 whatever came, and asserts if sign-in or retrieval
				// fails.
				for (int i = 0; i < 50 && Directory.GetFiles(Dir + "/Maildir/new").Length == 0; i++)
					Thread.Sleep(100);
				POP3Engine pop3 = Pop3();
				Assert.True(pop3.Signin(), pop3.Pop3Reply.Message);
				string mime = null;
				Assert.Equal(POP3Engine.RetrieveMessageStatus.Success, pop3.RetrieveMessage(((MessageInfo)pop3.Messages[0]).ID, ref mime));
				// POP3 removes a message marked for deletion at QUIT, so the box is empty for the
				// next Fetch.
				pop3.DeleteMessage(((MessageInfo)pop3.Messages[0]).ID);
				pop3.Quit();
				return mime;
			}

			public void Dispose()
			{
				Script("stop " + Dir);
			}

			private static string Script(string arguments)
			{
				string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../mailservers.sh");
				ProcessStartInfo info = new ProcessStartInfo("bash", script + " " + arguments);
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				using (Process process = Process.Start(info))
				{
					// Output is read to its end before WaitForExit, so a full pipe cannot stall
					// the script.
					string output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					return output;
				}
			}
		}

		private MailServers servers;

		public MailTests(MailServers servers)
		{
			this.servers = servers;
			// xUnit creates the test class anew for every test, so Clear runs before each one
			// while the fixture is shared.
			servers.Clear();
		}

		[Fact]
		public void Pop3EngineListsRetrievesAndDeletesAMessage()
		{
			// The ".dotted line" is dot-stuffed in transit and must come back with its single
			// leading dot.
			File.WriteAllText(servers.Dir + "/Maildir/new/1.test", "From: \"Ann Lee\" <ann@example.test>\r\nTo: help@example.test\r\n"
				+ "Subject: Join the list\r\n\r\nPlease add me.\r\n.dotted line\r\n");

			POP3Engine pop3 = servers.Pop3();
			Assert.True(pop3.Signin());
			MessageInfo info = (MessageInfo)Assert.Single(pop3.Messages);
			Assert.NotEmpty(info.SUID);
			Assert.True(pop3.GetEmailSize(info.ID) > 50);
			string mime = null;
			Assert.Equal(POP3Engine.RetrieveMessageStatus.Success, pop3.RetrieveMessage(info.ID, ref mime));
			pop3.DeleteMessage(info.ID);
			pop3.Quit();

			Email email = new Email(mime);
			Assert.Equal("\"Ann Lee\" <ann@example.test>", email.From);
			Assert.Equal("help@example.test", email.Message.To);
			Assert.Equal("Join the list", email.Subject);
			Assert.Equal("Please add me.\r\n.dotted line\r\n", email.Body);

			// A second sign-in on the emptied box fails with Empty Mailbox. This shows
			// DeleteMessage and Quit removed the mail.
			pop3 = servers.Pop3();
			Assert.False(pop3.Signin());
			Assert.Equal("Empty Mailbox", pop3.Pop3Reply.Message);
			pop3.Quit();
		}

		[Fact]
		public void Pop3SigninFailuresGiveTheRepliesTheEngineReads()
		{
			POP3Engine pop3 = servers.Pop3("wrong");
			Assert.False(pop3.Signin());
			// The refusal text keeps its CRLF. At a closed port no reply comes at all, so Message
			// stays null.
			Assert.Equal("Permission denied\r\n", pop3.Pop3Reply.Message);
			pop3.Quit();

			pop3 = new POP3Engine("responder", "responder", "127.0.0.1", ClosedPort(), false);
			Assert.False(pop3.Signin());
			Assert.Null(pop3.Pop3Reply.Message);
		}

		[Fact]
		public void RelayMailerReports250ThroughMessageSent()
		{
			CDO.Message message = new CDO.Message();
			message.From = "ar@example.test";
			message.To = "ann@example.test";
			message.Subject = "Welcome";
			// A body line holding only "." must be stuffed when sent and come back unchanged.
			message.TextBody = "Thanks for joining.\r\n.\r\n";
			SMTPTask sent = Send(servers.Relay(), message);

			Assert.Equal("250", sent.Reply.Code);
			Assert.Equal(250, sent.Reply.IntCode);
			// The log records each command sent, prefixed with "> ".
			Assert.Contains("> RCPT TO:<ann@example.test>", sent.Log.ToString());
			Email email = new Email(servers.Fetch());
			Assert.Equal("Welcome", email.Subject);
			Assert.Equal("Thanks for joining.\r\n.\r\n", email.Message.TextBody);
		}

		[Fact]
		public void RelayMailerReportsAServerItCannotReach()
		{
			CDO.Message message = new CDO.Message();
			message.From = "ar@example.test";
			message.To = "ann@example.test";
			SMTPTask sent = Send(servers.Relay(ClosedPort()), message);

			// Send still returned a task here, so MessageSent is raised even when the server
			// cannot be reached, with an empty code and some message text.
			Assert.Equal("", sent.Reply.Code);
			Assert.NotEmpty(sent.Reply.Message);
		}

		// A run waits on its sends before it shows them: Wait returns when every task queued is
		// sent on the mailer's threads and its MessageSent handled.
		[Fact]
		public void RelayMailerWaitReturnsOnceEverySendIsHandled()
		{
			RelayMailer mailer = new RelayMailer();
			SMTPSettings settings = servers.Relay();
			// Three threads for eight tasks and a 200 ms handler: Wait has to outlast several
			// rounds of handling.
			settings.ThreadsCount = 3;
			mailer.Setup(settings);
			int handled = 0;
			// Handlers run on the mailer's threads, hence Interlocked.
			mailer.MessageSent += delegate(SMTPTask task) { Thread.Sleep(200); Interlocked.Increment(ref handled); };
			mailer.Start();
			for (int i = 0; i < 8; i++)
			{
				SMTPTask task = new SMTPTask();
				task.From = "ar@example.test";
				task.Rcpt = "ann@example.test";
				task.DomainForHELO = "example.test";
				task.Message = "Subject: " + i + "\r\n\r\nHi\r\n";
				mailer.AddTask(task);
			}
			mailer.Wait();
			Assert.Equal(8, handled);
			mailer.Stop();
		}

		[Fact]
		public void SendBugReportMailsTheLogAndTheSettings()
		{
			// the program's own files, made as a start makes them where they are missing
			m.CheckDatabase();
			if (!File.Exists(FileNames.Settings))
				Settings.Load(FileNames.Settings).Save();
			// Points the bug report at the local relay, so Fetch receives it.
			Sender.smtpSettings = servers.Relay();
			m.SendBugReport();

			MimeKit.MimeMessage report = MimeKit.MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(servers.Fetch())));
			Assert.Equal(m.SupportEmail, report.To.ToString());
			// The expected attachments are whichever of log.mdb and settings.ini exist in the data
			// folder, in that order. settings.ini is always there, made above if it was missing.
			Assert.Equal(new string[] { "log.mdb", "settings.ini" }.Where(name => File.Exists(Folders.Data + "\\" + name)),
				report.Attachments.Select(a => a.ContentDisposition.FileName));
			Assert.Contains("settings.ini", report.Attachments.Select(a => a.ContentDisposition.FileName));
		}

		[Fact]
		public void MessageBuiltFromItsPartsParsesBack()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(dir + "/pic.gif", new byte[] { 71, 73, 70, 56 });
			File.WriteAllText(dir + "/terms.txt", "terms");
			CDO.Message message = new CDO.Message();
			message.From = "\"Zoë Smith\" <zoe@example.test>";
			message.Subject = "Prices";
			message.TextBody = "See the prices.";
			// The BASE tag is then removed, so the relative pic.gif resolves against the BaseUrl
			// given below, while the absolute x.gif stays a plain link.
			message.HTMLBody = "<BASE href=\"http://example.test/\"><p>See <img src=\"pic.gif\"> <img src='http://example.test/x.gif'></p>";
			string html = message.HTMLBody;
			CDO.Message.DeleteBaseUrlFromHTMLContent(ref html);
			message.HTMLBody = html;
			// A static switch: with it off, remote images stay links, and it stays off for later
			// tests in this process.
			CDO.Message.AddSrcFromServers = false;
			// pic.gif is embedded from dir and its src becomes a cid: reference, as the regex
			// below checks.
			message.AddRelatedBodyParts(new HtmlEditorDocument { BaseUrl = dir + "/" });
			message.AddAttachment(dir + "/terms.txt");
			message.Priority = CDO.cdoPriorityValues.cdoHigh;
			message.Notification = "Disposition-Notification-To: zoe@example.test";

			CDO.Message parsed = new CDO.Message();
			// The parsed copy is built from the first message's full text, so every check below is
			// a round trip.
			parsed.Data = message.Data;
			Assert.Contains("\r\nSubject: Prices\r\n", message.Data);
			// The quoted display name with its non-ASCII letter comes back unquoted.
			Assert.Equal("Zoë Smith <zoe@example.test>", parsed.From);
			Assert.Equal("See the prices.", parsed.TextBody);
			Assert.Matches("^<p>See <img src=\"cid:[^\"]+\"> <img src='http://example.test/x.gif'></p>$", parsed.HTMLBody);
			Assert.Single(parsed.Attachments);
			Assert.Contains("\r\nX-Priority: 2 (High)\r\n", message.Data);
			Assert.Contains("\r\nDisposition-Notification-To: zoe@example.test\r\n", message.Data);
			// No loop header was set, and XLoop reads as an empty string, not null.
			Assert.Equal("", parsed.XLoop);

			// With MimeFormatted off and the attachments deleted, Data keeps neither the HTML part
			// nor the file's name.
			parsed.MimeFormatted = false;
			parsed.Attachments.DeleteAll();
			Assert.DoesNotContain("text/html", parsed.Data);
			Assert.DoesNotContain("terms.txt", parsed.Data);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Sends one message through a new RelayMailer. From, Rcpt and the HELO domain are taken
		/// from the message's headers. It returns the task that MessageSent delivers, and fails the
		/// test if none comes within 30 seconds.
		/// </summary>
		internal static SMTPTask Send(SMTPSettings settings, CDO.Message message)
		{
			RelayMailer mailer = new RelayMailer();
			mailer.Setup(settings);
			SMTPTask sent = null;
			ManualResetEvent done = new ManualResetEvent(false);
			mailer.MessageSent += delegate(SMTPTask task) { sent = task; done.Set(); };
			mailer.Start();

			SMTPTask smtpTask = new SMTPTask();
			smtpTask.From = EmailTools.GetEmail(message.From);
			smtpTask.Rcpt = EmailTools.GetEmail(message.To);
			smtpTask.DomainForHELO = EmailTools.GetDomain(message.From);
			smtpTask.Message = message.Data;
			mailer.AddTask(smtpTask);
			Assert.True(done.WaitOne(30000));
			mailer.Stop();
			return sent;
		}

		/// <summary>
		/// Binds port 0 so the system picks a free port, then releases it. Connecting there is
		/// refused unless another process has taken the port meanwhile.
		/// </summary>
		private static int ClosedPort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
