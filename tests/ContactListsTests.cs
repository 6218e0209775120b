/*
 * Each test makes a fresh contacts database from the seed file in its own temp folder and binds it
 * to StaticLists and a ListsManager. It then drives lists, contacts and their dialogs, and checks
 * the outcome either by reading the Addresses table or by reopening the lists from the file.
 * Answer takes an action that fills a dialog and the call that opens it. It gives back the text of
 * a message shown meanwhile, or null if none was shown. OpenLists must run first in every test,
 * since Rows and Get read Lists.cn and the dialogs read StaticLists.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Data;
using ContactLists;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The contact lists on a contacts database made from the seed, opened as the example host opens it: lists, their
	// contacts, the dialogs over them and the databases register.
	public class ContactListsTests
	{
		/// <summary>
		/// A new GUID folder per call keeps tests apart. TemplDatabaseFileName points at the seed
		/// before the register is read from a file not yet there and opened, which yields a current
		/// database. The manager is bound with no control, and both it and the lists go into
		/// StaticLists, where NewList, EditList and the dialogs find them.
		/// </summary>
		static Lists OpenLists()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			ContactsDatabase.TemplDatabaseFileName = Seed("ContactLists.mdb");
			ContactsDatabases databases = ContactsDatabases.Deserialize(folder + "\\ContactsDatabases.bin");
			databases.Open(folder, "ContactsDatabases.bin");
			Lists lists = new Lists();
			lists.Open(databases.Current);
			StaticLists.ListManager = new ListsManager();
			StaticLists.ListManager.Bind(null, lists);
			StaticLists.Lists = lists;
			return lists;
		}

		/// <summary>
		/// Closes the lists and opens a new Lists on the same current database, so later reads come
		/// from the stored file rather than from objects kept in memory.
		/// </summary>
		static Lists Reopen(Lists lists)
		{
			ContactsDatabase database = lists.ContactsDatabases.Current;
			lists.Close();
			Lists again = new Lists();
			again.Open(database);
			return again;
		}

		/// <summary>
		/// Builds a list directly through Lists.Add and List.Add, bypassing the dialogs; each
		/// Recipient carries only its email.
		/// </summary>
		static List NewList(Lists lists, string name, params string[] emails)
		{
			List list = new List(name, "");
			lists.Add(list);
			foreach (string email in emails)
			{
				Recipient recipient = new Recipient();
				recipient.Email = email;
				list.Add(recipient);
			}
			return list;
		}

		/// <summary>
		/// Finds the row by email, then loads that ID through List.GetRecipientByID, so the object
		/// shows what is stored. With no matching row, [0] on the empty array throws; with several,
		/// the first wins.
		/// </summary>
		static Recipient Get(string email)
		{
			return List.GetRecipientByID(Convert.ToInt32(Rows("Email", email)[0]["ID"]));
		}

		// The contacts whose column holds the value, picked here so that no value goes into the SQL.
		static DataRow[] Rows(string column, string value)
		{
			// value.Equals(row[column]) compares case-sensitively, and a DBNull cell never
			// matches.
			return DBTools.GetDataTable(Lists.cn, "SELECT * FROM Addresses").Rows.Cast<DataRow>().Where(row => value.Equals(row[column])).ToArray();
		}

		/// <summary>
		/// Fills the NewListDlg the same way each time: the given name, a fixed comment, then OK.
		/// Both NewList and EditList open this dialog.
		/// </summary>
		static Action<NewListDlg> Enter(string name)
		{
			return delegate(NewListDlg dlg)
			{
				dlg.ListNameBox.Text = name;
				Find<TextBox>(dlg, "textBoxComments").Text = "People who bought";
				Find<Button>(dlg, "buttonOK").PerformClick();
			};
		}

		// New (ListsManager.NewList and its dialog) stores the list; its contacts and count come back on the next open.
		[Fact]
		public void NewListIsStoredWithItsContacts()
		{
			Lists lists = OpenLists();
			List list = null;
			// The name goes in with spaces around it, and the reopened lists show Customers, so it
			// is stored trimmed.
			Answer(Enter(" Customers "), delegate { list = StaticLists.ListManager.NewList(); });
			list.Add(new Recipient { Email = "alice@example.com" });
			list.Add(new Recipient { Email = "bob@example.com" });

			lists = Reopen(lists);

			Assert.Equal(new string[] { "Recycle", "Customers" }, lists.GetListNamesWithRecycle());
			// Looking up "customers" in lowercase finds the list, so the indexer ignores case.
			Assert.Equal(2, lists["customers"].Count);
			Assert.Equal("People who bought", lists["Customers"].Comments);
		}

		// List.Validate refuses a quote, and the dialog a name another list has in any case.
		[Fact]
		public void ListNameWithQuoteOrInUseIsRefused()
		{
			Lists lists = OpenLists();
			NewList(lists, "Customers");
			List list = null;

			Assert.Equal("List name cannot contains ' and \"", Answer(Enter("Bob's"), delegate { list = StaticLists.ListManager.NewList(); }));
			Assert.Equal("This name is used by another list!", Answer(Enter("CUSTOMERS"), delegate { list = StaticLists.ListManager.NewList(); }));
			// Both refusals leave NewList without a result, so list stays null.
			Assert.Null(list);
			// The count of 2 is Recycle plus Customers: neither refused name was stored.
			Assert.Equal(2, Reopen(lists).Count);
		}

		// The free version holds TrialListsCount lists, Recycle among them.
		[Fact]
		public void NoNewListPastTheFreeVersionLimit()
		{
			Lists lists = OpenLists();
			while (lists.Count < StaticLists.TrialListsCount) NewList(lists, "List " + lists.Count);
			List list = null;

			// The dialog action is null: the limit message is expected without any list dialog
			// being filled in.
			Assert.Equal("You can't create more lists in the free version", Answer<NewListDlg>(null, delegate { list = StaticLists.ListManager.NewList(); }));
			Assert.Null(list);
			Assert.Equal(StaticLists.TrialListsCount, Reopen(lists).Count);
		}

		[Fact]
		public void EditedListKeepsItsContacts()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "alice@example.com");

			Answer(Enter("Clients"), delegate { StaticLists.ListManager.EditList(list); });

			lists = Reopen(lists);
			// The old name finds nothing, since the indexer gives null for an unknown name.
			Assert.Null(lists["Customers"]);
			Assert.Equal(1, lists["Clients"].Count);
			Assert.Equal("People who bought", lists["Clients"].Comments);
		}

		// Delete on the lists screen, answered Yes, removes the list with its contacts; the screen is then on the list the grid
		// highlights, the one after it.
		[Fact]
		public void RemovedListTakesItsContacts()
		{
			Lists lists = OpenLists();
			NewList(lists, "Alpha", "ann@example.com");
			NewList(lists, "Customers", "alice@example.com");
			NewList(lists, "Delta", "dan@example.com");
			Form form = new Form();
			ContactListsBox box = new ContactListsBox();
			form.Controls.Add(box);
			form.Show();
			box.Bind(lists);
			box.SelectList(lists["Customers"]);
			// Delete is clicked on the ribbonControl1 strip. Drive then answers the confirmation
			// form through its Yes button, whose text may carry an & mnemonic.
			Drive(Find<MenuStrip>(box, "ribbonControl1").Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete").PerformClick, form => form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());

			DataGridView grid = Find<DataGridView>(box, "gridControlLists");
			Assert.Equal("Delta", ((DataRowView)grid.CurrentRow.DataBoundItem)["Name"]);
			Assert.Equal("Delta", StaticLists.ListManager.SelectedList.Name);
			form.Close();
			// Reopened, the list is gone, and no Addresses row still names it.
			Assert.Null(Reopen(lists)["Customers"]);
			Assert.Empty(Rows("ListName", "Customers"));
		}

		// RecipientDlg takes only a valid address; what it takes, List.Update stores.
		[Fact]
		public void EditedContactKeepsItsFields()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "bob@example.com");
			Recipient bob = Get("bob@example.com");
			// One RecipientDlg edits the same contact twice. First it gets a malformed address,
			// which must be refused; then only the name and job title change, and no message may
			// appear.
			RecipientDlg dlg = new RecipientDlg();
			Action<RecipientDlg> enter = delegate(RecipientDlg open)
			{
				Find<TextBox>(open, "textBoxName").Text = "Bob Brown";
				Find<TextBox>(open, "textBoxJobTitle").Text = "Buyer";
				Find<Button>(open, "buttonOK").PerformClick();
			};

			Assert.Equal("The e-mail address contains an invalid syntax", Answer<RecipientDlg>(delegate(RecipientDlg open)
			{
				Find<TextBox>(open, "textBoxEmail").Text = "bob at example";
				enter(open);
			}, delegate { dlg.Edit(bob); }));
			Assert.Null(Answer(enter, delegate { dlg.Edit(bob); }));
			list.Update(bob);

			bob = Get("bob@example.com");
			Assert.Equal("Bob Brown", bob.Name);
			Assert.Equal("Buyer", bob.Fields["JobTitle"].Value);
			// SubscriptionStatus is still true after the edit and Update.
			Assert.True(bob.SubscriptionStatus);
		}

		[Fact]
		public void MovedContactChangesList()
		{
			Lists lists = OpenLists();
			NewList(lists, "Customers");
			List prospects = NewList(lists, "Prospects", "alice@example.com", "bob@example.com");

			Answer<MoveRecipientsDlg>(delegate(MoveRecipientsDlg open)
			{
				// The list is picked by setting SelectedItem to its name as a string.
				Find<ComboBox>(open, "comboBoxList").SelectedItem = "Customers";
				Find<Button>(open, "buttonOK").PerformClick();
			}, delegate { new MoveRecipientsDlg().Open(new Recipient[] { Get("bob@example.com") }, prospects); });

			// Three checks: bob's stored ListName, the target's count in memory, and the source's
			// count after a reopen (Prospects had 2, bob left, 2 - 1 = 1).
			Assert.Equal("Customers", Get("bob@example.com").ListName);
			Assert.Equal(1, lists["Customers"].Count);
			Assert.Equal(1, Reopen(lists)["Prospects"].Count);
		}

		// With no list but Recycle, Move opens with no list to pick, and the contact goes into a new list.
		[Fact]
		public void MovedContactGoesIntoNewListWhenRecycleIsTheOnlyList()
		{
			Lists lists = OpenLists();
			// Bob goes to Recycle first, so removing Customers leaves him stored and Recycle the
			// only list.
			NewList(lists, "Customers", "bob@example.com").RemoveToRecycle(Get("bob@example.com"));
			lists.Remove("Customers");

			Answer<MoveRecipientsDlg>(delegate(MoveRecipientsDlg open)
			{
				Find<RadioButton>(open, "radioButtonMoveToNewList").Checked = true;
				Find<TextBox>(open, "textBoxNewList").Text = "Clients";
				Find<Button>(open, "buttonOK").PerformClick();
			}, delegate { new MoveRecipientsDlg().Open(new Recipient[] { Get("bob@example.com") }, lists.Recycle); });

			// Clients did not exist before the move; the dialog made it and put bob there.
			Assert.Equal("Clients", Get("bob@example.com").ListName);
		}

		[Fact]
		public void DeletedContactGoesToRecycleThenForGood()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "alice@example.com");

			// RemoveToRecycle only changes the row's ListName; Recycle.Remove then deletes the row
			// itself.
			list.RemoveToRecycle(Get("alice@example.com"));
			Assert.Equal("Recycle", Get("alice@example.com").ListName);
			Assert.Equal(1, lists.Recycle.Count);

			lists.Recycle.Remove(Get("alice@example.com"));
			Assert.Empty(Rows("Email", "alice@example.com"));
			Assert.Equal(0, Reopen(lists).Recycle.Count);
		}

		[Fact]
		public void ClearedListEmptiesIntoRecycle()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "alice@example.com", "bob@example.com");

			// Clear on a list moves both contacts to Recycle. Clear on Recycle deletes them.
			list.Clear();
			Assert.Equal(2, Rows("ListName", "Recycle").Length);
			Assert.Equal(2, lists.Recycle.Count);

			lists.Recycle.Clear();
			// The whole table counts 0, so the seed holds no other contacts.
			Assert.Equal(0, DBTools.GetCount(Lists.cn, "SELECT Count(*) FROM Addresses"));
		}

		[Fact]
		public void UnsubscribedContactIsMarked()
		{
			Lists lists = OpenLists();
			// SelectedList is set before ProcessSubscribe runs on a ContactListBox that is never
			// shown.
			StaticLists.ListManager.SelectedList = NewList(lists, "Customers", "alice@example.com");

			new ContactListBox().ProcessSubscribe(new Recipient[] { Get("alice@example.com") }, SubscriptionAction.Unsubscribe);

			Assert.False(Get("alice@example.com").SubscriptionStatus);
		}

		// Sort on the contacts' toolbar of the lists screen, old and new: by Email, then None shows them as they were added.
		[Fact]
		public void SortNoneShowsTheContactsAsAdded()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "zoe@example.com", "amy@example.com");
			Form form = new Form();
			ContactListsBox box = new ContactListsBox();
			ContactListsBoxOld old = new ContactListsBoxOld();
			form.Controls.Add(box);
			form.Controls.Add(old);
			form.Show();
			box.Bind(lists);
			box.SelectList(list);
			old.Bind(lists);
			old.SelectList(list);
			// In the new box, Sort is a drop-down on the "Main menu" ToolStrip. In the old box, it
			// is the one toolbar button that has a drop-down menu.
			ToolStripMenuItem sort = (ToolStripMenuItem)Find<ToolStrip>(box.contactListBox, "Main menu").Items.Cast<ToolStripItem>().Single(i => i.Text == "Sort");
			Menu oldSort = Find<ToolBar>(old.contactListBox, "toolBar").Buttons.Cast<ToolBarButton>().Single(b => b.DropDownMenu != null).DropDownMenu;
			Func<Control, string> emails = delegate(Control contacts)
			{
				// Reads the grid's bound rows in display order, joined by commas.
				return string.Join(",", Find<DataGridView>(contacts, "grid").Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["Email"]));
			};

			// Sorting by Email puts amy before zoe, so None must undo that. The expected zoe,amy
			// is the order in which they were added.
			foreach (string caption in new string[] { "Email", "None" }) sort.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == caption).PerformClick();
			Assert.Equal("zoe@example.com,amy@example.com", emails(box.contactListBox));
			foreach (string caption in new string[] { "Email", "None" }) oldSort.MenuItems.Cast<MenuItem>().Single(i => i.Text == caption).PerformClick();
			Assert.Equal("zoe@example.com,amy@example.com", emails(old.contactListBox));
			form.Close();
		}

		// SearchEmailDlg shows the contacts of the selected list whose field holds the text, and their count.
		[Fact]
		public void SearchFindsContactsByField()
		{
			Lists lists = OpenLists();
			StaticLists.ListManager.SelectedList = NewList(lists, "Customers", "alice@example.com", "bob@example.com", "bobby@example.org");
			string found = null;

			Answer<SearchEmailDlg>(delegate(SearchEmailDlg open)
			{
				Find<Control>(open, "textBoxText").Text = "example.com";
				Find<Button>(open, "buttonSearch").PerformClick();
				// The count sits in the status bar's second panel and is read before the handler
				// closes the dialog.
				found = ((StatusBar)Find<Control>(open, "statusBar")).Panels[1].Text;
				open.Close();
			}, delegate { new SearchEmailDlg().Open(); });

			Assert.Equal("2", found);
		}

		[Fact]
		public void StatisticsCountContactsPerStatus()
		{
			Lists lists = OpenLists();
			List list = NewList(lists, "Customers", "alice@example.com", "bob@example.com");
			Recipient bob = Get("bob@example.com");
			// Bob gets StatusCode 1 while alice keeps hers. The expected statescnt of 1,1,0,0 puts
			// one contact in each of the first two of its four slots.
			bob.StatusCode = 1;
			list.Update(bob);
			StaticLists.SendingResults = new Common.SendingResults();

			// The count taken now is the baseline, rather than zero, because the lists' own
			// connection may already hold the file.
			int open = OpenFiles(Lists.dbfilename);

			list.GetListStatistics();

			Assert.Equal(new int[] { 1, 1, 0, 0 }, list.statescnt);
			// The statistics' own connection is closed again: the database file is open no more often than before.
			Assert.Equal(open, OpenFiles(Lists.dbfilename));
		}

		// How often this process has the file open: the links in /proc/self/fd that name it.
		static int OpenFiles(string file)
		{
			// Backslashes become slashes so a Windows-style name matches the Linux target. A link
			// that fails to read gives -1 and is skipped. One 4096-byte buffer serves every link
			// in turn.
			string path = Path.GetFullPath(file.Replace('\\', '/'));
			byte[] buffer = new byte[4096];
			return Directory.GetFileSystemEntries("/proc/self/fd").Count(fd =>
			{
				int length = readlink(fd, buffer, buffer.Length);
				// readlink writes no terminating zero, so only the returned length is decoded.
				return length > 0 && System.Text.Encoding.UTF8.GetString(buffer, 0, length) == path;
			});
		}

		[System.Runtime.InteropServices.DllImport("libc")]
		static extern int readlink(string path, byte[] buffer, int size);

		// Compacting closes the current database and keeps the old file beside it; a database without Recycle gets it.
		[Fact]
		public void CompactedDatabaseKeepsItsLists()
		{
			Lists lists = OpenLists();
			NewList(lists, "Customers", "alice@example.com");
			// Recycle's row is removed directly in SQL, so only the compaction can bring it back.
			DBTools.Execute(Lists.cn, "DELETE FROM Lists WHERE Name = 'Recycle'");
			ContactsDatabase database = lists.ContactsDatabases.Current;
			lists.Close();

			// A null NewListDlg action: only CompactDatabase's closing message is expected.
			Assert.Equal("Operation is completed", Answer<NewListDlg>(null, database.CompactDatabase));

			// The old file lies in the database folder as ContactLists_old.mdb. The same Lists
			// object is then opened again on the compacted file.
			Assert.True(File.Exists(database.Path + "\\ContactLists_old.mdb"));
			lists.Open(database);
			Assert.Equal(1, lists["Customers"].Count);
			Assert.NotNull(lists.Recycle);
		}
	}
}
