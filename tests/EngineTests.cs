using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using Common.Data;
using Network.SMTP;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The e-mail engine (EmailEngine): Load & Process against the local POP3 and SMTP servers of
	// tests/mailservers.sh, the rules it sorts mail by, follow-up series and the scheduler.
	public class EngineTests : IClassFixture<MailTests.MailServers>, IDisposable
	{
		private MailTests.MailServers servers;
		private List<Autoresponder> made = new List<Autoresponder>();
		// What the message boxes and dialogs shown during a run said; each is closed at once.
		private List<string> shown = new List<string>();
		private System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
		private DateTime deadline;

		public EngineTests(MailTests.MailServers servers)
		{
			this.servers = servers;
			servers.Clear();
			m.Settings = new Settings();
			m.Settings.SMTPSettings = servers.Relay();
			m.Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", m.HKEY);
			m.CheckRegistration();
			m.TrackProxy = new TrackProxy();
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.ImportAccountsWizard = new ImportAccountsWizard();
			m.Autoresponders = Autoresponders.Deserialize(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			m.FollowupAutoresponders = Autoresponders.Deserialize(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			m.Mailer = new RelayMailer();
			m.Mailer.Start();
			m.EmailEngine = new EmailEngine();
			closer.Interval = 50;
			closer.Tick += Close;
			closer.Start();
		}

		public void Dispose()
		{
			closer.Stop();
			m.Mailer.Stop();
			foreach (Autoresponder autoresponder in made)
				autoresponder.DeleteDirectory();
		}

		// An opt-in mail gets the reply and its sender becomes a contact; the other mail is
		// forwarded; both are filed in Processed, the reply in Sent, and the run is told.
		[Fact]
		public void LoadAndProcessRepliesToTheOptInMailAndForwardsTheOther()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			autoresponder.AdvancedOptions.ForwardAllUnprocessedMessages = true;
			autoresponder.AdvancedOptions.ForwardAllUnprocessedMessagesTo = "desk@example.test";
			Mail("From: \"Ann Lee\" <ann@example.test>\r\nTo: ar@example.test\r\nSubject: Please join me\r\n\r\nName: Ann\r\n");
			Mail("From: bob@example.test\r\nTo: ar@example.test\r\nSubject: A question\r\n\r\nHow much?\r\n");

			LoadAndProcess();

			Email[] received = Received(2);
			Email reply = received.Single(e => e.Message.To.Contains("ann@example.test"));
			Assert.Equal("Welcome Ann", reply.Subject);
			Assert.Equal("A question", received.Single(e => e.Message.To == "desk@example.test").Subject);
			Contact contact = autoresponder.Contacts.GetContactByEmail("ann@example.test");
			Assert.Equal("Ann Lee", contact.Name);
			Assert.True(contact.Active);
			Assert.Equal(2, autoresponder.Processed.RecordCount);
			Assert.Equal(0, autoresponder.Inbox.RecordCount);
			WaitFor(() => autoresponder.Sent.RecordCount == 2);
			Assert.Equal(0, Count(autoresponder, "Outgoing"));
			Assert.Contains("load emails... 2 messages\r\n   process inbox... 2 messages\r\n      sent: 2\r\n      forwarded: 1", m.EmailEngine.Log.ToString());
		}

		// Mail from a mailer daemon goes to Bounce, mail that carries the X-Loop header goes to
		// Loop, and neither is answered; mail no rule applies to stays in Inbox.
		[Fact]
		public void BouncesAndLoopsAreFiledAndNotAnswered()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			autoresponder.LoopingProtection.XLoop = true;
			Mail("From: MAILER-DAEMON@example.test\r\nTo: ar@example.test\r\nSubject: join failed\r\n\r\nNo such user.\r\n");
			Mail("From: ann@example.test\r\nTo: ar@example.test\r\nX-Loop: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");
			Mail("From: bob@example.test\r\nTo: ar@example.test\r\nSubject: A question\r\n\r\nHow much?\r\n");

			LoadAndProcess();

			Assert.Equal(1, autoresponder.Inbox.RecordCount);
			Assert.Equal(1, autoresponder.Bounce.RecordCount);
			Assert.Equal(1, autoresponder.Loop.RecordCount);
			Assert.Equal(0, autoresponder.Processed.RecordCount);
			Assert.Equal(0, Count(autoresponder, "Outgoing") + autoresponder.Sent.RecordCount);
		}

		// An opt-out mail deactivates its sender; an opt-in mail from a contact who left makes
		// the contact active again.
		[Fact]
		public void OptOutDeactivatesAndOptInReactivates()
		{
			Autoresponder autoresponder = Make(m.FollowupAutoresponders, "join");
			autoresponder.OptoutEnabled = true;
			autoresponder.OptoutConditions.Add(new Condition { field = "Body", word = "remove" });
			AddContact(autoresponder, "bob@example.test", 1, DateTime.Now, true);
			AddContact(autoresponder, "cy@example.test", 1, DateTime.Now, false);
			Mail("From: bob@example.test\r\nTo: ar@example.test\r\nSubject: Re: Welcome\r\n\r\nPlease remove me.\r\n");
			Mail("From: cy@example.test\r\nTo: ar@example.test\r\nSubject: join again\r\n\r\nHi\r\n");

			LoadAndProcess();

			Assert.False(autoresponder.Contacts.GetContactByEmail("bob@example.test").Active);
			Assert.True(autoresponder.Contacts.GetContactByEmail("cy@example.test").Active);
			Assert.Equal(2, autoresponder.Processed.RecordCount);
		}

		// A follow-up message goes to each contact whose interval has passed, filled with that
		// contact's own address, and not to one whose interval has not; a bad contact row is
		// passed over.
		[Fact]
		public void FollowUpSendsTheNextMessageOnceTheIntervalHasPassed()
		{
			Autoresponder autoresponder = Make(m.FollowupAutoresponders, "join");
			AutoresponderMessage next = autoresponder.Messages[1];
			AddContact(autoresponder, "ann@example.test", 1, DateTime.Now.AddHours(-2), true);
			AddContact(autoresponder, "bob@example.test", 1, DateTime.Now.AddHours(-2), true);
			AddContact(autoresponder, "cy@example.test", 1, DateTime.Now.AddMinutes(-30), true);
			AddContact(autoresponder, "al@example.test", -1, DateTime.Now.AddHours(-2), true);

			LoadAndProcess();

			Email[] received = Received(2);
			Assert.Equal(new[] { "ann@example.test", "bob@example.test" }, received.Select(e => e.Message.To).OrderBy(to => to));
			Assert.All(received, e => Assert.Equal("Step two, on a line long enough that its encoding breaks the field in " + e.Message.To + " there.", e.Message.TextBody.Trim()));
			Assert.Contains("[From-Email]", next.Message.TextBody);
			Assert.Equal(2, autoresponder.Contacts.GetContactByEmail("bob@example.test").FollowUp);
			Assert.Equal(1, autoresponder.Contacts.GetContactByEmail("cy@example.test").FollowUp);
			WaitFor(() => autoresponder.Sent.RecordCount == 2);
		}

		// With tracking on, the saved reply's links go through the tracking address and the links found in it are the original
		// ones; each reply names its own recipient's address, URL-encoded, in its links and its open image.
		[Fact]
		public void TrackedReplyCarriesItsLinksAndOpenImageForItsRecipient()
		{
			m.Settings.TrackEnabled = m.Settings.TrackUseUserDomain = true;
			m.Settings.TrackUserDomain = "http://track.test";
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			AutoresponderMessage reply = autoresponder.Messages[0];
			reply.FromEmail = "ar@example.test";
			reply.Build("", new HtmlEditorDocument { IsHtml = true, Html = "<a href=\"http://a.example/?q=1&amp;r=2\">A</a>", Text = "A", Charset = "utf-8" }, false);
			reply.FindTrackLinkCall();
			Mail("From: \"Ann Lee\" <ann+news@example.test>\r\nTo: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");

			LoadAndProcess();

			Assert.Equal("http://a.example/?q=1&r=2", reply.TrackLinkCalls[0].Link);
			string call = string.Format("http://track.test/?client={0}&campaign={1}&message={2}&email=ann%2Bnews%40example.test", m.TrackProxy.ClientID, autoresponder.TrackID, reply.TrackID);
			Assert.Equal("<a href=\"" + call + "&url=http%3a%2f%2fa.example%2f%3fq%3d1%26r%3d2\">A</a><img src=\"" + call + "\" width=\"1\" height=\"1\">", Received(1)[0].Message.HTMLBody.Trim());
		}

		// Load only keeps the mail in Inbox unanswered; Process only answers what Inbox holds.
		[Fact]
		public void LoadOnlyKeepsTheMailAndProcessOnlyAnswersIt()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			Mail("From: ann@example.test\r\nTo: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");

			Run(m.EmailEngine.StartLoad, 1);
			Assert.Equal(1, autoresponder.Inbox.RecordCount);
			Assert.Equal(0, Count(autoresponder, "Outgoing"));

			Run(m.EmailEngine.StartProcess, 2);
			Assert.Equal(0, autoresponder.Inbox.RecordCount);
			Assert.Equal(1, autoresponder.Processed.RecordCount);
			WaitFor(() => autoresponder.Sent.RecordCount == 1);
		}

		// Cancel while the replies are being sent: the run has filed the mail it answered already, so no later run answers
		// it again.
		[Fact]
		public void CancelWhileTheRepliesAreSentLeavesTheMailFiled()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			Mail("From: ann@example.test\r\nTo: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");
			ManualResetEvent release = new ManualResetEvent(false);
			DateTime sent = DateTime.MaxValue;
			// The send is not over until the test is.
			m.Mailer.MessageSent += delegate { sent = DateTime.Now; release.WaitOne(); };
			// The program's own run, after the wait that Run takes for Mono's dialog too.
			ThreadStart run = EmailEngine.RunLoadAndProcessThreadStart;
			EmailEngine.RunLoadAndProcessThreadStart = delegate { Thread.Sleep(200); run(); };
			// The run's Invokes need the main window's handle; the window is not shown.
			m.MainForm = new MainForm();
			IntPtr handle = m.MainForm.Handle;
			closer.Tick += delegate
			{
				if (DateTime.Now.AddSeconds(-1) > sent && EmailEngine.ProgressDlg.Visible)
					Click(EmailEngine.ProgressDlg, "buttonChancel");
			};
			deadline = DateTime.Now.AddSeconds(60);
			try
			{
				m.EmailEngine.StartLoadAndProcess();
			}
			finally
			{
				release.Set();
				m.MainForm.Dispose();
				m.MainForm = null;
			}

			Assert.Equal(0, Count(autoresponder, "Inbox"));
			Assert.Equal(1, Count(autoresponder, "Processed"));
		}

		// The Free edition stops loading once the mail it has loaded reaches its limit.
		[Fact]
		public void TheFreeEditionStopsAtItsLimit()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			Mail("From: ann@example.test\r\nTo: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");
			m.Settings.MessagesProcessedCount = m.EmailsPerSessionLimit;

			LoadAndProcess();

			Assert.Contains("Please register the product for the full functionality.", shown);
			Assert.Equal(0, autoresponder.Inbox.RecordCount + autoresponder.Processed.RecordCount);
		}

		// With no POP3 account, the run warns and offers the accounts wizard instead of loading.
		[Fact]
		public void AnAutoresponderWithNoAccountShowsTheWarning()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			autoresponder.Accounts.Clear();

			LoadAndProcess();

			Assert.Contains("There is no emails accounts.", shown);
		}

		// The scheduler, once enabled, runs Load & Process every Interval minutes by itself.
		[Fact]
		public void SchedulerRunsLoadAndProcessAtTheInterval()
		{
			Autoresponder autoresponder = Make(m.Autoresponders, "join");
			Mail("From: ann@example.test\r\nTo: ar@example.test\r\nSubject: join\r\n\r\nHi\r\n");
			m.Settings.Scheduler.Enabled = true;
			m.Settings.Scheduler.Interval = 2;
			m.Settings.Scheduler.Start();

			System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(Scheduler).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.Settings.Scheduler);
			Assert.True(timer.Enabled);
			Assert.Equal(120000, timer.Interval);
			// two minutes pass
			timer.Interval = 1;
			Run(delegate { WaitFor(() => autoresponder.Processed.RecordCount == 1); }, 0);
			m.Settings.Scheduler.Enabled = false;
			m.Settings.Scheduler.Start();
			Assert.False(timer.Enabled);
		}

		// An autoresponder of list: it loads from the local POP3 mailbox, and answers mail whose
		// subject holds the word; a follow-up one has a second message, due an hour later.
		private Autoresponder Make(Autoresponders list, string word)
		{
			Autoresponder autoresponder = new Autoresponder(list);
			made.Add(autoresponder);
			autoresponder.Name = "Join";
			autoresponder.Accounts.Add(new Account { Name = "Local", User = "responder", Password = "responder", Host = "127.0.0.1", Port = servers.Pop3Port });
			autoresponder.OptInConditions.Add(new Condition { field = "Subject", word = word });
			CDO.Message reply = autoresponder.Messages[0].Message;
			reply.From = "ar@example.test";
			reply.Subject = "Welcome [Name]";
			reply.TextBody = "Thanks for joining.";
			if (list == m.FollowupAutoresponders)
			{
				autoresponder.Messages.Add(new AutoresponderMessage(autoresponder));
				autoresponder.Messages[1].SchedulerTask.TimeInterval = TimeSpan.FromHours(1);
				CDO.Message next = autoresponder.Messages[1].Message;
				next.From = "ar@example.test";
				next.Subject = "Step two";
				next.TextBody = "Step two, on a line long enough that its encoding breaks the field in [From-Email] there.";
			}
			list.Add(autoresponder);
			return autoresponder;
		}

		private static void AddContact(Autoresponder autoresponder, string email, int followUp, DateTime lastSent, bool active)
		{
			Contact contact = new Contact();
			contact.Email = email;
			autoresponder.Contacts.Add(contact);
			contact = autoresponder.Contacts.GetContactByEmail(email);
			contact.FollowUp = followUp;
			contact.LastSent = lastSent;
			contact.Active = active;
			autoresponder.Contacts.Update(contact);
		}

		private void Mail(string mime)
		{
			File.WriteAllText(servers.Dir + "/Maildir/new/" + Path.GetRandomFileName(), mime);
		}

		// The mail the SMTP server has received.
		private Email[] Received(int count)
		{
			string folder = servers.Dir + "/Maildir/new";
			WaitFor(() => Directory.GetFiles(folder).Length >= count);
			Assert.Equal(count, Directory.GetFiles(folder).Length);
			return Directory.GetFiles(folder).Select(file => new Email(File.ReadAllText(file))).ToArray();
		}

		private static int Count(Autoresponder autoresponder, string table)
		{
			return DBTools.GetCount(autoresponder.cn, "SELECT Count(*) FROM " + table);
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		// Load & Process as the autoresponder box's command starts it: the progress dialog runs
		// the engine's run on its thread. That run ends by refreshing MainForm's mail boxes, which
		// this host does not build, so the thread here takes the run's steps short of that one.
		private void LoadAndProcess()
		{
			Run(m.EmailEngine.StartLoadAndProcess, 0);
		}

		// mode: the engine's processmode (0 Load & Process, 1 Load only, 2 Process only)
		private void Run(MethodInvoker start, int mode)
		{
			EmailEngine.RunLoadAndProcessThreadStart = EmailEngine.RunLoadEmailsThreadStart = EmailEngine.RunProcessEmailsThreadStart = delegate
			{
				// Mono takes the run's first Invoke while it still shows the dialog, inside the text box's layout.
				Thread.Sleep(200);
				Engine("InitLog");
				m.Mailer.Setup(m.Settings.SMTPSettings);
				Engine("Process", mode);
				lock (m.EmailEngine)
					EmailEngine.ProgressDlg.Invoke(new MethodInvoker(delegate
					{
						Engine("MoveProcessed");
						m.EmailEngine.RefreshTables();
					}));
				m.Mailer.Wait();
				EmailEngine.ProgressDlg.Invoke(new MethodInvoker(EmailEngine.ProgressDlg.Hide));
			};
			deadline = DateTime.Now.AddSeconds(60);
			start();
			Assert.True(DateTime.Now < deadline, "the run did not end");
		}

		// Closes the message boxes and dialogs shown meanwhile, and ends a run that does not end.
		private void Close(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (form is ProgressDlg || form is MainForm) continue;
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
				form.Close();
			}
			if (DateTime.Now > deadline && EmailEngine.ProgressDlg.Visible)
			{
				EmailEngine.RunThread.Abort();
				EmailEngine.ProgressDlg.Hide();
			}
		}

		private static void Engine(string method, params object[] arguments)
		{
			MethodInfo run = typeof(EmailEngine).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
				.Single(mi => mi.Name == method && mi.GetParameters().Length == arguments.Length);
			if (arguments.Length == 1)
				arguments[0] = Enum.ToObject(run.GetParameters()[0].ParameterType, arguments[0]);
			run.Invoke(m.EmailEngine, arguments);
		}
	}
}
