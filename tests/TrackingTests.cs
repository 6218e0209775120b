using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADODB;
using Microsoft.Win32;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// Open and click tracking through TrackProxy and the local tracking service: a message's tracked links, its statistics,
	// unsubscribing the addresses the tracking reports, and deleting its reports.
	public class TrackingTests
	{
		const string LinkA = "http://a.example/", LinkB = "http://b.example/?q=1";

		// A start as m.Start makes it: the proxy is created and initialised, then an autoresponder with its first message.
		static AutoresponderMessage NewMessage()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.Settings = new Settings();
			m.TrackProxy = new TrackProxy();
			m.TrackProxy.Init();
			return new Autoresponder(new Autoresponders { fileName = Path.GetTempFileName() }).Messages[0];
		}

		// What the tracking server records when a recipient opens the message (link "") or clicks one of its links.
		static void Record(AutoresponderMessage message, string link, string email)
		{
			m.TrackProxy.Service.Record(m.TrackProxy.ClientID, message.Autoresponder.TrackID, message.TrackID, link, email);
		}

		static string TrackedLink(AutoresponderMessage message, string link)
		{
			return string.Format("<a href=\"http://track.example/?m={0}&url={1}\">{1}</a>", message.TrackID, Uri.EscapeDataString(link));
		}

		// Init creates the tracking account once and keeps its ID for the next start; each new autoresponder and message takes
		// the next tracking ID, which the next start counts on from.
		[Fact]
		public void InitCreatesTheAccountOnceAndTrackIDsCountOnAcrossStarts()
		{
			Registry.LocalMachine.CreateSubKey(m.HKEY).CreateSubKey("Track").DeleteValue("ClientID", false);
			m.Settings = new Settings();
			m.Settings.TrackEnabled = true;
			m.Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", m.HKEY);
			TrackProxy first = new TrackProxy();
			first.Init();
			TrackProxy next = new TrackProxy();
			next.Init();
			Assert.NotEqual(0, first.ClientID);
			Assert.Equal(first.ClientID, next.ClientID);
			Assert.NotEqual("http://" + m.TrackingDomain, next.TrackUrl);

			int lastMessageID = next.LastMessageID;
			AutoresponderMessage message = NewMessage();
			message.Autoresponder.DeleteDirectory();
			Assert.Equal(lastMessageID + 1, message.TrackID);
			Assert.Equal(message.Autoresponder.TrackID, new TrackProxy().LastCampaingID);
		}

		// The link calls are the message's tracked links, each once; a link taken out of the message loses its clicks.
		[Fact]
		public void LinkCallsAreTheTrackedLinksAndARemovedLinkLosesItsClicks()
		{
			AutoresponderMessage message = NewMessage();
			try
			{
				message.Message.HTMLBody = TrackedLink(message, LinkA) + TrackedLink(message, LinkB) + TrackedLink(message, LinkA);
				message.FindTrackLinkCall();
				Assert.Equal(new[] { LinkA, LinkB }, Enumerable.Range(0, message.TrackLinkCalls.Count).Select(i => message.TrackLinkCalls[i].Link));
				Record(message, LinkA, "ann@example.com");
				Record(message, LinkB, "bob@example.com");

				message.Message.HTMLBody = TrackedLink(message, LinkA);
				message.FindTrackLinkCall();

				Assert.Single(message.TrackLinkCalls);
				Assert.Equal(1, m.TrackProxy.GetLinkClickCount(message.Autoresponder.TrackID, message.TrackID, LinkA));
				Assert.Equal(0, m.TrackProxy.GetLinkClickCount(message.Autoresponder.TrackID, message.TrackID, LinkB));
			}
			finally
			{
				message.DeleteDirectory();
				message.Autoresponder.DeleteDirectory();
			}
		}

		// The statistics box lists every open, and every click of a link, however many pages the service answers in.
		[Fact]
		public void OpensAndClicksShowInTheStatisticsBox()
		{
			AutoresponderMessage message = NewMessage();
			try
			{
				for (int i = 0; i < 150; i++) Record(message, "", "reader" + i + "@example.com");
				Record(message, LinkA, "reader7@example.com");
				OpenStatisticsBox box = new OpenStatisticsBox();

				box.Bind(message.TrackID, "");
				Assert.Equal(150, box.Table.Rows.Count);
				Assert.Equal("reader149@example.com", box.Table.Rows[149]["Email"]);
				box.Bind(message.TrackID, LinkA);
				Assert.Equal("reader7@example.com", box.Table.Rows.Cast<DataRow>().Single()["Email"]);
			}
			finally
			{
				message.DeleteDirectory();
				message.Autoresponder.DeleteDirectory();
			}
		}

		// The open Statistics page shows the opens of the autoresponder shown, also when another is shown while it is open.
		[Fact]
		public void TheStatisticsPageShowsTheAutoresponderShown()
		{
			AutoresponderMessage message = NewMessage(), other = NewMessage();
			Form host = new Form();
			try
			{
				Record(message, "", "ann@example.com");
				AutoresponderBox box = new AutoresponderBox();
				box.Init();
				host.Controls.Add(box);
				host.Show();
				box.Bind(message.Autoresponder);
				TabControl tabs = (TabControl)box.Controls.Find("tabControl", true)[0];
				tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(page => page.Text == "Statistics");
				OpenStatisticsBox opens = tabs.SelectedTab.Controls.OfType<OpenStatisticsBox>().Single();
				Assert.Single(opens.Table.Rows);

				box.Bind(other.Autoresponder);

				Assert.Empty(opens.Table.Rows);
			}
			finally
			{
				host.Close();
				foreach (AutoresponderMessage each in new[] { message, other })
				{
					each.DeleteDirectory();
					each.Autoresponder.DeleteDirectory();
				}
			}
		}

		// Unsubscribes Statistics > Unsubscribe from Contact lists > OK: the addresses the tracking reports as unsubscribed
		// are marked so in the contact lists, and the report shows them confirmed.
		[Fact]
		public void UnsubscribingTheReportedAddressesMarksThemInTheContactLists()
		{
			AutoresponderMessage message = NewMessage();
			string file = Path.GetTempFileName();
			File.Copy(Seed("ContactLists.mdb"), file, true);
			ContactLists.Lists.cn = new ConnectionClass();
			ContactLists.Lists.cn.Open(string.Format(m.cnstringTemplate, file), "", "", -1);
			try
			{
				foreach (string email in new[] { "ann@example.com", "bob@example.com" })
				{
					CommandClass insert = new CommandClass();
					insert.ActiveConnection = ContactLists.Lists.cn;
					insert.CommandText = "INSERT INTO Addresses (Email, ListName, SubscriptionStatus) VALUES (?, 'Friends', 1)";
					object affected, values = new object[] { email };
					insert.Execute(out affected, ref values, 0);
				}
				Record(message, "Unsubscribe", "Ann@example.com");
				UnsubscribeStatisticsDlg dlg = new UnsubscribeStatisticsDlg();
				int shown = 0;
				EventHandler clickOk = delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form is UnsubscribeDlg && form.Visible) Click(form, "buttonOk");
				};
				dlg.Shown += delegate
				{
					shown = ((OpenStatisticsBox)dlg.Controls.Find("OpenStatisticsBox", true)[0]).Table.Rows.Count;
					Application.Idle += clickOk;
					Click(dlg, "buttonUnsubscribe");
					Application.Idle -= clickOk;
					dlg.Close();
				};

				dlg.Open(message.TrackID);

				Assert.Equal(1, shown);
				Assert.Equal(1, Common.Data.DBTools.GetCount(ContactLists.Lists.cn, "SELECT Count(*) FROM Addresses WHERE SubscriptionStatus = 0 AND Email = 'ann@example.com'"));
				Assert.Equal(1, Common.Data.DBTools.GetCount(ContactLists.Lists.cn, "SELECT Count(*) FROM Addresses WHERE SubscriptionStatus = 1"));
				Assert.Equal(true, m.TrackProxy.GetReport(message.TrackID, "Unsubscribe", 10, 0).Rows[0]["Unsubscribed"]);
			}
			finally
			{
				ContactLists.Lists.cn.Close();
				message.DeleteDirectory();
				message.Autoresponder.DeleteDirectory();
			}
		}

		// Deleting a message deletes its opens, clicks and unsubscribes at the tracking service.
		[Fact]
		public void DeletingAMessageDeletesItsStatistics()
		{
			AutoresponderMessage message = NewMessage();
			Record(message, "", "ann@example.com");
			Record(message, LinkA, "ann@example.com");
			Record(message, "Unsubscribe", "ann@example.com");

			message.DeleteDirectory();
			message.Autoresponder.DeleteDirectory();

			foreach (string link in new[] { "", LinkA, "Unsubscribe" })
				Assert.Empty(m.TrackProxy.GetLinkEmailList(message.TrackID, link));
		}
	}
}
