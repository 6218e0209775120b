using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The Autoresponders and Followup tabs (AutorespondersBox, AutoresponderBox) with the wizards and dialogs they open,
	// and the conditions an autoresponder sorts mail by.
	public class AutorespondersTests
	{
		public AutorespondersTests()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.Settings = new Settings();
			m.TrackProxy = new TrackProxy();
			m.Autoresponders = new Autoresponders { fileName = Path.GetTempFileName() };
			m.FollowupAutoresponders = new Autoresponders { fileName = Path.GetTempFileName() };
			m.AutoresponderWizard = new AutoresponderWizard();
			m.ImportAccountsWizard = new ImportAccountsWizard();
			m.ConditionDlg = new ConditionDlg();
		}

		// A mail meets the conditions when it meets any one: the word is looked for, in any case, in the field named
		// and in no other; no conditions, no mail.
		[Fact]
		public void ConditionsMatchTheWordInTheirOwnFieldAndAnyOneIsEnough()
		{
			Email email = new Email("From: \"Ann Lee\" <Ann@Example.test>\r\nTo: sales@shop.test\r\nSubject: Order\r\n\r\nPlease remove me\r\n");
			Conditions conditions = new Conditions();
			Assert.False(conditions.CheckUp(email));
			foreach (string field in m.EmailFields)
				conditions.Add(new Condition { field = field, word = "join" });
			Assert.False(conditions.CheckUp(email));

			Assert.True(Check("From", "ann@example.TEST", email));
			Assert.False(Check("From", "sales@shop.test", email));
			Assert.True(Check("To", "SALES@", email));
			Assert.False(Check("To", "ann@", email));
			Assert.True(Check("Subject", "order", email));
			Assert.False(Check("Subject", "remove", email));
			Assert.True(Check("Body", "REMOVE", email));
			Assert.False(Check("Body", "order", email));
			conditions.Add(new Condition { field = "Body", word = "remove" });
			Assert.True(conditions.CheckUp(email));
		}

		private static bool Check(string field, string word, Email email)
		{
			Conditions conditions = new Conditions();
			conditions.Add(new Condition { field = field, word = word });
			return conditions.CheckUp(email);
		}

		// New on the Followup tab: the wizard names a follow-up autoresponder, the account and condition wizards give it
		// its POP3 account and opt-in condition, and all of it is saved; Delete removes it with its folder.
		[Fact]
		public void NewMakesAFollowupAutoresponderWithAccountAndConditionAndDeleteRemovesItsFolder()
		{
			AutorespondersBox box = new AutorespondersBox();
			box.AutoresponderMode = AutoresponderType.Followup;
			box.autoresponderBox.Init();
			box.Bind(m.FollowupAutoresponders, null);

			Drive(box.StartWizard,
				form => { Type(form, "textBoxName", "Course"); Click(form, "buttonNext"); },
				form => { Type(form, "textBoxHost", "127.0.0.1"); Type(form, "numericPort", "1110"); Click(form, "buttonNext"); },
				form => { Type(form, "textBoxUser", "ann"); Type(form, "textBoxPassword", "secret"); Click(form, "buttonNext"); },
				form => { Type(form, "textBoxSubject", "course"); Click(form, "buttonNext"); },
				form => form.Close());

			Autoresponder autoresponder = Autoresponders.Deserialize(m.FollowupAutoresponders.fileName).Cast<Autoresponder>().Single();
			Assert.Equal("Course", autoresponder.Name);
			Assert.Equal(AutoresponderType.Followup, autoresponder.Type);
			Account account = autoresponder.Accounts[0];
			Assert.Equal(new object[] { "127.0.0.1", 1110, "ann", "secret", true }, new object[] { account.Host, account.Port, account.User, account.Password, account.Checked });
			Condition condition = (Condition)autoresponder.OptInConditions[0];
			Assert.Equal("Subject course", condition.field + " " + condition.word);
			autoresponder.CloseDatabase();

			string folder = m.FollowupAutoresponders[0].dirName;
			Assert.True(Directory.Exists(folder));
			Drive(delegate { Item(box, "Delete").PerformClick(); }, form => Click(form, "Yes"));
			Assert.Empty(m.FollowupAutoresponders);
			Assert.False(Directory.Exists(folder));
			Assert.Empty(Autoresponders.Deserialize(m.FollowupAutoresponders.fileName));
		}

		// On the Opt-out page a condition is added by the condition wizard and changed in the condition dialog; each
		// change is saved.
		[Fact]
		public void OptOutConditionsAreAddedByTheWizardAndChangedInTheDialog()
		{
			Autoresponder autoresponder = new Autoresponder(m.FollowupAutoresponders);
			m.FollowupAutoresponders.Add(autoresponder);
			try
			{
				AutoresponderBox box = new AutoresponderBox();
				Form host = new Form();
				host.Controls.Add(box);
				host.Show();
				box.Bind(autoresponder);
				TabControl tabs = (TabControl)box.Controls.Find("tabControl", true)[0];
				tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(page => page.Text == "Opt-out");
				Button[] buttons = box.Controls.Find("buttonOptoutAdd", true).Concat(box.Controls.Find("buttonOptoutEdit", true)).Cast<Button>().ToArray();
				ListBox list = (ListBox)box.Controls.Find("listBoxConditions1", true)[0];

				Drive(buttons[0].PerformClick, form =>
				{
					((RadioButton)form.Controls.Find("radioButtonBody", true)[0]).Checked = true;
					Type(form, "textBoxBody", "remove");
					Click(form, "buttonNext");
				});
				list.SelectedIndex = 0;
				Drive(buttons[1].PerformClick, form => { ((ComboBox)form.Controls.Find("comboBoxField", true)[0]).SelectedItem = "Subject"; Type(form, "textBoxWord", "stop"); Click(form, "buttonOK"); });

				Assert.Equal("Subject contains \"stop\"", list.Items[0]);
				Autoresponder saved = Autoresponders.Deserialize(m.FollowupAutoresponders.fileName)[0];
				saved.CloseDatabase();
				Condition condition = (Condition)saved.OptoutConditions[0];
				Assert.Equal("Subject stop", condition.field + " " + condition.word);
				host.Close();
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}

		// The forwarding options refuse an overridden From left empty, keep the dialog open, and take it once it is
		// filled; the forward then carries that From, and the header it asks for, inside the body.
		[Fact]
		public void ForwardingOptionsRefuseAnEmptyOverriddenFromAndTheForwardUsesThem()
		{
			ForwardedMessageOptions options = new ForwardedMessageOptions();
			ForwardedMessageOptionsDlg dlg = new ForwardedMessageOptionsDlg();
			string warning = null;
			Drive(() => dlg.Open(options),
				form => { ((CheckBox)form.Controls.Find("checkBoxOverride_From", true)[0]).Checked = true; Click(form, "buttonOK"); },
				form => { warning = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); Click(form, "OK"); },
				form => { Type(form, "textBoxOverride_From", "desk@shop.test"); ((CheckBox)form.Controls.Find("checkBoxAdd_header", true)[0]).Checked = true; Click(form, "buttonOK"); });

			Assert.Equal("The From field cannot be empty. Please enter the email address.", warning);
			Assert.True(options.From.Override);
			Assert.Equal("desk@shop.test", options.From.Text);
			options.HeaderText = "Forwarded";
			CDO.Message message = new CDO.Message();
			message.From = "ann@example.test";
			message.HTMLBody = "<html><body>Hi</body></html>";
			Tools2.ConfigureForwardMessage(message, options);
			Assert.Equal("desk@shop.test", message.From);
			Assert.Equal("<html><body>\r\nForwardedHi</body></html>", message.HTMLBody.Trim());
		}

		// A button by its name or, in a message box, by its text.
		private static void Click(Form form, string name)
		{
			IEnumerable<Control> all = form.Controls.Find(name, true);
			if (!all.Any())
				all = form.Controls.OfType<Button>().Where(b => b.Text.Replace("&", "") == name);
			// Posted, so a dialog that the click opens runs outside the timer's tick.
			Button button = (Button)all.First();
			form.BeginInvoke(new MethodInvoker(button.PerformClick));
		}

		private static ToolStripItem Item(Control box, string text)
		{
			return box.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text);
		}
	}
}
