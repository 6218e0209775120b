using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using ContactLists;

namespace ContactListsExample
{
	/// <summary>
	/// A host program for the ContactLists controls: it opens the default contacts database, binds
	/// ListsManager and Lists, and shows the lists screen (ContactListsBox) beside the contacts
	/// databases screen (ContactsDatabasesBox).
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.ThreadException += Common.ExMgr.OnThreadException;

			// The databases, their register and the log live in the user's folder; the seeds are in data\.
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ContactListsExample");
			Directory.CreateDirectory(folder);
			string logFile = folder + "\\log.mdb";
			if (!File.Exists(logFile)) File.Copy(Application.StartupPath + "\\data\\log.mdb", logFile);
			ADODB.ConnectionClass cnLog = new ADODB.ConnectionClass();
			cnLog.Open(string.Format(ContactsDatabase.cnstringTemplate, logFile), "", "", -1);

			// The contacts' columns as the column editor saved them last; the defaults while the file is empty.
			Common.TableViewInfo listsView = Common.TableViewInfo.Deserialize(folder + "\\ListsView.bin");
			if (listsView.Count == 0)
			{
				for (int n = 0; n < List.TableViewInfo.Count; n++)
				{
					listsView.Add(List.TableViewInfo[n].Name, List.TableViewInfo[n].Visible);
				}
			}
			List.TableViewInfo = listsView;

			ContactsDatabases databases = ContactsDatabases.Deserialize(folder + "\\ContactsDatabases.bin");
			databases.Open(folder, "ContactsDatabases.bin");
			Lists lists = new Lists();
			lists.Open(databases.Current);

			Form form = new Form();
			form.Text = "Contact Lists";
			form.Size = new Size(900, 650);
			ListsManager manager = new ListsManager();
			manager.Bind(form, lists);

			// What the boxes and wizards read.
			Common.StaticCommon.MainForm = StaticLists.MainForm = form;
			StaticLists.ListManager = manager;
			StaticLists.Lists = lists;
			StaticLists.Log = new Common.Log(cnLog, "Log");
			StaticLists.cultureInfo = CultureInfo.CurrentCulture;
			Common.StaticCommon.SendingResults = StaticLists.SendingResults = new Common.SendingResults();
			StaticLists.Databases = Common.Databases.Deserialize(folder + "\\databases.bin");
			foreach (Common.Database database in StaticLists.Databases) new Common.DBConnectionsManager().Open(database);

			ContactListsBox listsBox = new ContactListsBox();
			listsBox.Dock = DockStyle.Fill;
			lists.ContactListsBox = listsBox;
			ContactsDatabasesBox databasesBox = new ContactsDatabasesBox();
			databasesBox.Dock = DockStyle.Fill;
			TabControl tabs = new TabControl();
			tabs.Dock = DockStyle.Fill;
			tabs.TabPages.Add("Lists");
			tabs.TabPages.Add("Databases");
			tabs.TabPages[0].Controls.Add(listsBox);
			tabs.TabPages[1].Controls.Add(databasesBox);
			form.Controls.Add(tabs);

			listsBox.Bind(lists);
			databasesBox.Open(databases);
			Application.Run(form);
			lists.Close();
			cnLog.Close();
		}
	}
}
