using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Common;
using ContactLists;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The list tools of the contact lists screen (Tools menu, Subscription), run as the menu runs them on a list
	// "Clients" of eight contacts: two of them twice, subscribed or not, of several statuses and domains.
	public class ExtractTests
	{
		static readonly object[][] Clients = {
			// Email, subscribed, status code; the row's ID is its place here.
			new object[] { "ann@alpha.com", true, 1 },
			new object[] { "bob@alpha.com", false, 3 },
			new object[] { "Ann@alpha.com", true, 0 },
			new object[] { "cat@beta.com", true, 2 },
			new object[] { "dan@beta.com", false, 1 },
			new object[] { "eve@beta.com", true, 0 },
			new object[] { "bob@alpha.com", true, 1 },
			new object[] { "info@gamma.com", false, 3 },
		};

		// A new contacts database holding Clients and "Others" (bob@alpha.com, zed@delta.com), Clients selected.
		static ListsManager OpenLists()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			File.Copy(Seed("ContactLists.mdb"), Path.Combine(folder, "Test.mdb"));
			Lists lists = new Lists();
			lists.Open(new ContactsDatabase("Test", folder));
			ListsManager manager = new ListsManager();
			manager.Bind(null, lists);
			StaticLists.ListManager = manager;
			StaticLists.Lists = lists;
			StaticLists.cultureInfo = CultureInfo.CurrentCulture;
			StaticLists.SendingResults = new SendingResults();
			foreach (object[] contact in Clients) Add("Clients", (string)contact[0], (bool)contact[1], (int)contact[2]);
			Add("Others", "bob@alpha.com", true, 1);
			Add("Others", "zed@delta.com", true, 1);
			manager.SelectedListName = "Clients";
			return manager;
		}

		static void Add(string listName, string email, bool subscribed, int code)
		{
			if (ListsManager.Lists[listName] == null) ListsManager.Lists.Add(new List(listName, ""));
			Recipient recipient = new Recipient();
			recipient.Email = email;
			recipient.SubscriptionStatus = subscribed;
			recipient.StatusCode = code;
			ListsManager.Lists[listName].Add(recipient);
		}

		static string Column(string column, string listName)
		{
			string values = "";
			// The list is picked here, so that no value goes into the SQL.
			foreach (DataRow row in Common.Data.DBTools.GetDataTable(Lists.cn, "SELECT ListName, " + column + " FROM Addresses ORDER BY ID").Rows)
				if (listName.Equals(row[0]))
					values += (values.Length == 0 ? "" : ",") + (row[1] is bool ? Convert.ToInt32(row[1]) : row[1]);
			return values;
		}

		// Runs a menu command that opens a wizard: fill sets the wizard's first page, then Next is pressed whenever it
		// may be, until the wizard closes. A message shown on the way fails the test.
		static void Run(Action open, Action<Form> fill)
		{
			Timer timer = new Timer();
			timer.Interval = 20;
			bool filled = false, message = false;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is WizardBase || !form.Visible) continue;
					message = true;
					for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Close();
					return;
				}
				foreach (Form form in Application.OpenForms)
				{
					if (!form.Visible) continue;
					if (!filled) fill(form);
					filled = true;
					Button next = Find<Button>(form, "buttonNext");
					if (next.Enabled) form.BeginInvoke(new MethodInvoker(next.PerformClick));
					return;
				}
			};
			timer.Start();
			open();
			timer.Stop();
			Assert.False(message);
		}

		// Into a new list "Result".
		static void ToNewList(Form wizard)
		{
			Find<RadioButton>(wizard, "radioButtonMoveToNewList").Checked = true;
			Find<TextBox>(wizard, "textBoxNewList").Text = "Result";
		}

		// Each extract of the Tools menu moves the contacts of its rule from Clients into a new list.
		[Theory]
		[InlineData("ExtractSubscribedEmails", "1,3,4,6,7")]
		[InlineData("ExtractUnsubscribedEmails", "2,5,8")]
		[InlineData("ExtractDublicates", "3,7")]
		[InlineData("ExtractGoodEmails", "1,5,7")]
		[InlineData("ExtractBadEmails", "2,4,8")]
		[InlineData("MoveList", "1,2,3,4,5,6,7,8")]
		public void ExtractMovesTheContactsOfItsKind(string command, string ids)
		{
			ListsManager manager = OpenLists();

			Run(delegate { typeof(ListsManager).GetMethod(command).Invoke(manager, null); }, ToNewList);

			Assert.Equal(ids, Column("ID", "Result"));
			Assert.Equal(8 - ids.Split(',').Length, Column("ID", "Clients").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length);
			Assert.Equal(ids.Split(',').Length, ListsManager.Lists["Result"].Count);
		}

		// Extract > Specific status: the contacts of the status chosen by name ("Unknown" is code 2).
		[Fact]
		public void ExtractSpecificStatusMovesTheContactsOfThatStatus()
		{
			ListsManager manager = OpenLists();

			Run(delegate { manager.ExtractSpecificStatus(); }, delegate(Form wizard)
			{
				Find<ComboBox>(wizard, "comboBoxStatus").SelectedItem = "Unknown";
				ToNewList(wizard);
			});

			Assert.Equal("4", Column("ID", "Result"));
		}

		// Extract > Surplus: past two addresses of a domain, the rest go.
		[Fact]
		public void ExtractSurplusKeepsTheGivenNumberPerDomain()
		{
			ListsManager manager = OpenLists();

			Run(delegate { manager.ExtractSurplus(); }, delegate(Form wizard)
			{
				Find<NumericUpDown>(wizard, "numericUpDown").Value = 2;
				ToNewList(wizard);
			});

			Assert.Equal("3,6,7", Column("ID", "Result"));
		}

		// Extract > From domains and > Names: the addresses whose domain, or whose part before the @, holds a text given.
		[Theory]
		[InlineData("ExtractFromDomain", "Beta\r\ndelta", "4,5,6")]
		[InlineData("ExtractNames", "INF\r\n", "8")]
		public void ExtractByDomainOrNameMovesTheMatchingAddresses(string command, string texts, string ids)
		{
			ListsManager manager = OpenLists();

			Run(delegate { typeof(ListsManager).GetMethod(command).Invoke(manager, null); }, delegate(Form wizard)
			{
				Find<TextBox>(wizard, "textBoxItems").Text = texts;
				ToNewList(wizard);
			});

			Assert.Equal(ids, Column("ID", "Result"));
		}

		// Extract > Exact number: the first three addresses go to the existing list chosen.
		[Fact]
		public void ExtractExactNumberMovesTheFirstAddresses()
		{
			ListsManager manager = OpenLists();

			Run(delegate { manager.ExtractExactNumber(); }, delegate(Form wizard)
			{
				Find<NumericUpDown>(wizard, "numericUpDown").Value = 3;
				Find<RadioButton>(wizard, "radioButtonMove").Checked = true;
				Find<ComboBox>(wizard, "comboBoxList").SelectedItem = "Others";
			});

			Assert.Equal("1,2,3,9,10", Column("ID", "Others"));
			Assert.Equal(5, ListsManager.Lists["Clients"].Count);
		}

		// Split: a list of more than ten is cut into lists of five, the first five staying.
		[Fact]
		public void SplitListCutsTheListIntoParts()
		{
			ListsManager manager = OpenLists();
			foreach (string name in new[] { "gus", "hal", "ida", "jon" }) Add("Clients", name + "@gamma.com", true, 0);

			Run(delegate { manager.SplitList(); }, delegate(Form wizard) { Find<NumericUpDown>(wizard, "numericUpDown").Value = 5; });

			Assert.Equal("1,2,3,4,5", Column("ID", "Clients"));
			Assert.Equal("6,7,8,11,12", Column("ID", "Clients 2"));
			Assert.Equal("13,14", Column("ID", "Clients 3"));
		}

		// Merge, Intersection, Substract: a new list with the addresses of Clients and Others, of Clients that Others
		// has, or of Clients that Others has not; the two lists stay.
		[Theory]
		[InlineData("MergeLists", "ann@alpha.com,bob@alpha.com,Ann@alpha.com,cat@beta.com,dan@beta.com,eve@beta.com,bob@alpha.com,info@gamma.com,zed@delta.com")]
		[InlineData("Intersection", "bob@alpha.com,bob@alpha.com")]
		[InlineData("SubstractList", "ann@alpha.com,Ann@alpha.com,cat@beta.com,dan@beta.com,eve@beta.com,info@gamma.com")]
		public void ListOperationMakesANewList(string command, string emails)
		{
			ListsManager manager = OpenLists();

			Run(delegate { typeof(ListsManager).GetMethod(command).Invoke(manager, null); }, delegate(Form wizard)
			{
				Find<ComboBox>(wizard, "comboBoxSecond").SelectedItem = "Others";
				Find<TextBox>(wizard, "textBoxNewList").Text = "Result";
			});

			Assert.Equal(emails, Column("Email", "Result"));
			Assert.Equal(8, ListsManager.Lists["Clients"].GetCleanCount());
			Assert.Equal(emails.Split(',').Length, ListsManager.Lists["Result"].Count);
		}

		// Subscription: the typed addresses are unsubscribed in every list, then one subscribed again in Clients only.
		[Fact]
		public void SubscriptionWizardSubscribesAndUnsubscribesTheGivenAddresses()
		{
			ListsManager manager = OpenLists();

			Run(manager.ManageSubscription, delegate(Form form)
			{
				SubscriptionWizard wizard = (SubscriptionWizard)form;
				wizard.radioButtonUnsubscribe.Checked = true;
				wizard.radioButtonList.Checked = true;
				Find<ContactLists.Subscription.SubscriptionScopeBox>(wizard, "subscriptionScopeBox").radioButtonGlobal.Checked = true;
				Find<TextBox>(wizard, "textBoxList").Text = "ann@alpha.com, bob@alpha.com";
			});
			Run(manager.ManageSubscription, delegate(Form form)
			{
				SubscriptionWizard wizard = (SubscriptionWizard)form;
				wizard.radioButtonSubscribe.Checked = true;
				wizard.radioButtonList.Checked = true;
				Find<ContactLists.Subscription.SubscriptionScopeBox>(wizard, "subscriptionScopeBox").radioButtonList.Checked = true;
				Find<TextBox>(wizard, "textBoxList").Text = "Bob@alpha.com";
			});

			Assert.Equal("0,1,0,1,0,1,1,0", Column("SubscriptionStatus", "Clients"));
			Assert.Equal("0,1", Column("SubscriptionStatus", "Others"));

			// With no list but Recycle, the wizard still opens, and subscribes in all lists.
			ListsManager.Lists["Clients"].Clear();
			ListsManager.Lists.Remove("Clients");
			ListsManager.Lists.Remove("Others");
			Run(manager.ManageSubscription, delegate(Form form)
			{
				SubscriptionWizard wizard = (SubscriptionWizard)form;
				wizard.radioButtonSubscribe.Checked = true;
				wizard.radioButtonList.Checked = true;
				Find<ContactLists.Subscription.SubscriptionScopeBox>(wizard, "subscriptionScopeBox").radioButtonGlobal.Checked = true;
				Find<TextBox>(wizard, "textBoxList").Text = "ann@alpha.com";
			});
			Assert.Equal("1,1,1,1,0,1,1,0", Column("SubscriptionStatus", "Recycle"));
		}

		// The autoresponder's subscription wizard marks addresses in the contact lists' own columns, in all lists or in one.
		[Fact]
		public void ResponderSubscriptionWizardMarksTheContactLists()
		{
			OpenLists();

			using (Responder.SubscriptionWizard wizard = new Responder.SubscriptionWizard())
			{
				Assert.True(wizard.Unsubscribe("bob@alpha.com", false, Responder.SubscriptionFromBox.UnsubscriptionTypeEnum.Global, ""));
				Assert.True(wizard.Unsubscribe("zed@delta.com", false, Responder.SubscriptionFromBox.UnsubscriptionTypeEnum.Lists, "Others"));
			}

			Assert.Equal("1,0,1,1,0,1,0,0", Column("SubscriptionStatus", "Clients"));
			Assert.Equal("0,0", Column("SubscriptionStatus", "Others"));
		}
	}
}
