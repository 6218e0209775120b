using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// An autoresponder's messages (composed in the editor, built by AutoresponderMessage.Build), its mail folders and contacts.
	public class MessagesTests
	{
		static Autoresponder NewAutoresponder()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.Settings = new Settings();
			m.TrackProxy = new TrackProxy();
			Autoresponders autoresponders = new Autoresponders { fileName = Path.GetTempFileName() };
			Autoresponder autoresponder = new Autoresponder(autoresponders);
			autoresponders.Add(autoresponder);
			return autoresponder;
		}

		// Through the message wizard: the message page, Next, the interval page, Finish.
		static void Compose(AutoresponderMessage message, string subject, string body, int days)
		{
			using (MessageWizard wizard = new MessageWizard())
			{
				wizard.Shown += delegate
				{
					Type(wizard, "textBoxFromName", "Sales");
					Type(wizard, "textBoxFromEmail", "sales@example.com");
					Type(wizard, "textBoxSubject", subject);
					Type(wizard, "textBoxBody", body);
					Click(wizard, "buttonNext");
					Type(wizard, "numericDays", days);
					Click(wizard, "buttonNext");
				};
				Assert.Equal(DialogResult.OK, wizard.Open(message.Autoresponder, message));
			}
		}

		// A reply and two follow-ups are written, the program restarts, and each comes back as it was built: sender, subject,
		// page with its picture, text part, fields and interval.
		[Fact]
		public void ComposedMessagesAreBuiltAndComeBackAfterRestart()
		{
			Autoresponder autoresponder = NewAutoresponder();
			try
			{
				string picture = Path.Combine(Path.GetTempPath(), "logo.png");
				File.WriteAllBytes(picture, new byte[] { 137, 80, 78, 71 });
				autoresponder.Messages.Add(new AutoresponderMessage(autoresponder));
				autoresponder.Messages.Add(new AutoresponderMessage(autoresponder));
				for (int i = 0; i < 3; i++)
				{
					Compose(autoresponder.Messages[i], "Welcome " + i + ", [From-Name]", "<p>Hello [From-Name] &amp; all</p><img src=\"" + new Uri(picture).AbsoluteUri + "\">", i + 1);
				}
				autoresponder.Autoresponders.Serialize();

				AutoresponderMessages loaded = Autoresponders.Deserialize(autoresponder.Autoresponders.fileName).GetByID(autoresponder.ID).Messages;
				Assert.Equal(3, loaded.Count);
				for (int i = 0; i < 3; i++)
				{
					CDO.Message message = loaded[i].Message;
					Assert.Equal("Sales <sales@example.com>", message.From);
					Assert.Equal("Welcome " + i + ", [From-Name]", message.Subject);
					Assert.Contains("<img src=\"cid:", message.HTMLBody);
					Assert.Contains("Hello [From-Name] & all", message.TextBody);
					Assert.Equal(new object[] { "[From-Name]" }, loaded[i].FieldCalls.ToArray());
					Assert.Equal(TimeSpan.FromDays(i + 1), loaded[i].SchedulerTask.TimeInterval);
					Assert.True(File.Exists(loaded[i].dirNameHtml + "\\logo.png"));
				}
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}

		// A page whose base is a web address, built without loading its pictures, takes each relative source from there.
		[Fact]
		public void PageWithAWebBaseTakesItsRelativeSourcesFromThere()
		{
			Autoresponder autoresponder = NewAutoresponder();
			try
			{
				AutoresponderMessage message = autoresponder.Messages[0];
				message.Build("", new Common.HtmlEditorDocument { IsHtml = true, Html = "<p>News</p><img src=\"images/logo.png\">", Text = "News", Charset = "utf-8", BaseUrl = "http://www.example.com/news/" }, false);
				Assert.Contains("<img src=\"http://www.example.com/news/images/logo.png\">", message.Message.HTMLBody);
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}

		// The editor's Insert Flash from the disk with no file named warns and keeps the dialog open.
		[Fact]
		public void FlashFromTheDiskWithoutAFileIsRefusedWithAWarning()
		{
			using (InsertFlashDlg dlg = new InsertFlashDlg())
			{
				dlg.Shown += delegate
				{
					try
					{
						Click(dlg, "OKBtn");
					}
					finally
					{
						dlg.Close();
					}
				};
				string warning = Answer<InsertFlashDlg>(null, delegate { dlg.ShowDialog(); });
				Assert.Equal("Invalid file location!", warning);
				Assert.Null(dlg.FileName);
			}
		}

		// The recipients wizard with the contacts as the source: its Next ends the wizard with OK.
		[Fact]
		public void RecipientsWizardSendsToTheContacts()
		{
			using (SendToWizard wizard = new SendToWizard())
			{
				DialogResult result = DialogResult.None;
				wizard.Shown += delegate
				{
					Find<RadioButton>(wizard, "radioButtonContacts").Checked = true;
					Click(wizard, "buttonNext");
					if (wizard.DialogResult == DialogResult.None)
						wizard.Close();
				};
				Answer<Common.ErrorDlg>(error => error.Close(), delegate { result = wizard.New(); });
				Assert.Equal(DialogResult.OK, result);
			}
		}

		// A mail in each folder is listed in that folder's tab and shown when selected; a search over all folders finds the
		// mails that hold the text in the field asked, in any case, and keeps each as it was; a folder's mail received before
		// the day chosen is cleared.
		[Fact]
		public void StoredMailShowsInItsFolderIsFoundBySearchAndCleared()
		{
			Autoresponder autoresponder = NewAutoresponder();
			try
			{
				MailContactsBox box = new MailContactsBox();
				EmailsBox[] boxes = { box.emailsBoxInbox, box.emailsBoxProcessed, box.emailsBoxOutgoing, box.emailsBoxSent, box.emailsBoxBounce, box.emailsBoxLoop };
				Emails[] folders = { autoresponder.Inbox, autoresponder.Processed, autoresponder.Outgoing, autoresponder.Sent, autoresponder.Bounce, autoresponder.Loop };
				for (int i = 0; i < folders.Length; i++)
				{
					folders[i].Add(new Email("From: ann@example.com\r\nSubject: Order " + i + "\r\n\r\nMail <" + i + ">") { SUID = "mail" + i });
				}
				box.Bind(autoresponder);
				for (int i = 0; i < boxes.Length; i++)
				{
					DataGridView grid = (DataGridView)boxes[i].Controls.Find("grid", true)[0];
					Assert.Equal(1, grid.Rows.Count);
					grid.Rows[0].Selected = true;
					Assert.Equal("Mail <" + i + ">", boxes[i].processedEmailBox.emailBox.iExplorerBox.axWebBrowser.Text);
				}

				Assert.Equal(1, SearchEmailsDlg.Search(autoresponder, "Subject", "ORDER 4"));
				Assert.Equal(0, SearchEmailsDlg.Search(autoresponder, "From", "bob"));
				Assert.Equal(6, SearchEmailsDlg.Search(autoresponder, "Body", "mail"));
				autoresponder.SearchEmails.Requery();
				Assert.Equal(6, autoresponder.SearchEmails.RecordCount);
				Assert.Equal("mail4", autoresponder.SearchEmails[4].SUID);

				Email old = new Email("Subject: Old\r\n\r\nOld") { SUID = "old" };
				autoresponder.Inbox.Add(old);
				old.Date = DateTime.Today.AddDays(-40);
				autoresponder.Inbox.UpdateEmail(old);
				m.ClearEmailsDlg = new ClearEmailsDlg();
				m.ClearEmailsDlg.Shown += delegate
				{
					((MonthCalendar)m.ClearEmailsDlg.Controls.Find("monthCalendar", true)[0]).SetDate(DateTime.Today.AddDays(-1));
					Click(m.ClearEmailsDlg, "buttonOK");
				};
				((ToolStrip)box.emailsBoxInbox.Controls.Find("toolStrip", true)[0]).Items["buttonClear"].PerformClick();
				DataGridView inbox = (DataGridView)box.emailsBoxInbox.Controls.Find("grid", true)[0];
				Assert.Equal(1, inbox.Rows.Count);
				Assert.Equal("Order 0", inbox.Rows[0].Cells[3].Value);
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}

		// The import as the contacts' text import wizard starts it: the rows go into the autoresponder's contacts, not into a
		// contact list, each active as its status column says (ImportExportTests: how the rows are read).
		[Fact]
		public void ContactsAreImportedFromATextFile()
		{
			Autoresponder autoresponder = NewAutoresponder();
			string file = Path.GetTempFileName();
			using (Form form = new Form())
			{
				File.WriteAllText(file, "Email,Name,Status\r\nann@example.com,Ann,0\r\nbob@example.com,Bob,1\r\n");
				DataConversion.DataSource source = new DataConversion.DataSource(DataConversion.DataSourceFormat.txt, file);
				source.txtFormat = new DataConversion.TextFormat { FieldSeparator = ',', IncludeFieldName = true };
				source.ColumnsMapping.Add("Email", "Email");
				source.ColumnsMapping.Add("Name", "Name");
				source.ColumnsMapping.Add("SubscriptionStatus", "Status");
				Common.StaticCommon.MainForm = form;
				form.Show();
				ContactLists.StaticLists.cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
				ContactLists.Importer import = new ContactLists.Importer(source);
				import.contacts = autoresponder.Contacts;
				bool completed = false;
				import.Started += delegate { };
				import.Progress += delegate { };
				import.Completed += delegate { completed = true; };
				import.Start();
				while (!completed)
				{
					Application.DoEvents();
				}

				Assert.Equal("Ann", autoresponder.Contacts.GetContactByEmail("ann@example.com").Name);
				Assert.False(autoresponder.Contacts.GetContactByEmail("ann@example.com").Active);
				Assert.True(autoresponder.Contacts.GetContactByEmail("bob@example.com").Active);
			}
			autoresponder.DeleteDirectory();
			File.Delete(file);
		}

		// The contacts' text import wizard as a user goes through it: the file picked, Other with a comma typed, Semicolon
		// and Other again, the text qualifier on, Back from the columns and on again; the columns are those of the header, a
		// qualified record keeps its last field, a qualified value over two lines is read, and the contacts are imported with
		// their names.
		[Fact]
		public void ContactsAreImportedThroughTheTextImportWizard()
		{
			Autoresponder autoresponder = NewAutoresponder();
			string file = Path.GetTempFileName();
			DialogResult result = DialogResult.None;
			using (Form form = new Form())
			using (TextImportWizard wizard = new TextImportWizard())
			{
				File.WriteAllText(file, "Email,Name,City\r\nann@example.com,Ann,Rome\r\n\"bob@example.com\",\"Bob\",\"Oslo\"\r\ncat@example.com,\"Cat\r\nSmith\",\r\n");
				Common.StaticCommon.MainForm = form;
				form.Show();
				ContactLists.StaticLists.cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
				Drive(delegate { result = wizard.Open(autoresponder.Contacts); },
					dialog =>
					{
						dialog.Controls.OfType<ComboBox>().First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
						dialog.Controls.OfType<Button>().First(button => button.Text == "Open").PerformClick();
					},
					page =>
					{
						wizard.FirstColNameCheck.Checked = true;
						wizard.RBtnOther.Checked = true;
						wizard.OtherSep.Text = ",";
						wizard.RadioBtSemi.Checked = true;
						wizard.RBtnOther.Checked = true;
						wizard.HaveQcheck.Checked = true;
						Click(wizard, "buttonNext");
						Click(wizard, "buttonPrev");
						Click(wizard, "buttonNext");
						System.Data.DataTable preview = (System.Data.DataTable)Find<DataGrid>(wizard, "dataGrid").DataSource;
						Assert.Equal("Email|Name|City", string.Join("|", preview.Columns.Cast<System.Data.DataColumn>().Select(column => column.ColumnName)));
						Assert.Equal("bob@example.com|Bob|Oslo", string.Join("|", preview.Rows[1].ItemArray));
						Click(wizard, "buttonNext");
					},
					page =>
					{
						while (!Find<Button>(wizard, "buttonNext").Enabled)
						{
							Application.DoEvents();
						}
						Click(wizard, "buttonNext");
					});
			}

			Assert.Equal(DialogResult.OK, result);
			Assert.Equal("Bob", autoresponder.Contacts.GetContactByEmail("bob@example.com").Name);
			Assert.Equal("Cat\r\nSmith", autoresponder.Contacts.GetContactByEmail("cat@example.com").Name);
			autoresponder.DeleteDirectory();
			File.Delete(file);
		}

		// The contacts tab lists the autoresponder's contacts in the columns of its view, also when bound before it is
		// shown; the next follow-up message chosen for one is stored with it.
		[Fact]
		public void ContactsNextFollowupIsSet()
		{
			Autoresponder autoresponder = NewAutoresponder();
			autoresponder.Messages.Add(new AutoresponderMessage(autoresponder));
			autoresponder.Messages.Add(new AutoresponderMessage(autoresponder));
			Contact contact = new Contact();
			contact.Email = "ann@example.com";
			autoresponder.Contacts.Add(contact);
			Common.TableViewInfo view = Contacts.TableViewInfo;
			Contacts.TableViewInfo = new Common.TableViewInfo();
			Contacts.TableViewInfo.Add("Email", true);
			using (Form form = new Form())
			{
				MailContactsBox box = new MailContactsBox();
				form.Controls.Add(box);
				box.Bind(autoresponder);
				form.Show();
				((TabControl)box.Controls.Find("tabControl", true)[0]).SelectedIndex = 6;
				DataGridView grid = (DataGridView)box.Controls.Find("gridContacts", true)[0];
				Assert.Equal(1, grid.Rows.Count);
				Assert.False(grid.Columns["Id"].Visible);
				Assert.True(grid.Columns["Email"].Visible);
				grid.Rows[0].Selected = true;
				Timer timer = new Timer();
				timer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						if (open is SetFollowupDlg)
						{
							timer.Stop();
							((ComboBox)open.Controls.Find("comboBoxNextFollowup", true)[0]).SelectedIndex = 2;
							Click(open, "buttonOK");
							break;
						}
					}
				};
				timer.Start();
				((ToolStrip)box.Controls.Find("toolStripContacts", true)[0]).Items["buttonSetFollowup"].PerformClick();
			}
			Contacts.TableViewInfo = view;
			Assert.Equal(2, autoresponder.Contacts.GetContactByEmail("ann@example.com").FollowUp);
			// Nothing has been sent to her yet.
			Assert.Equal(DBNull.Value, autoresponder.Contacts.GetContactByEmail("ann@example.com").Fields["LastSent"].Value);
			autoresponder.DeleteDirectory();
		}

		// A plain-text message is sent as text only, in ascii while it holds no other character.
		[Fact]
		public void TextMessageIsTextOnlyInTheNarrowestCharset()
		{
			Autoresponder autoresponder = NewAutoresponder();
			try
			{
				AutoresponderMessage message = autoresponder.Messages[0];
				message.IsHtml = false;
				Compose(message, "Plain", "Thanks", 1);
				Assert.Equal("", message.Message.HTMLBody);
				Assert.Contains("charset=us-ascii", message.Message.Data);
				Compose(message, "Plain", "Merci déjà", 1);
				Assert.Contains("charset=utf-8", message.Message.Data);
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}
	}
}
