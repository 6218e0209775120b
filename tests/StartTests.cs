using System;
using System.IO;
using Microsoft.Win32;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// Start and exit (m.Start, m.Stop) and the licence check at start.
	public class StartTests
	{
		// What the user changed is saved at exit (m.Stop) and comes back through the loads m.Main and m.Start make.
		[Fact]
		public void ExitSavesSettingsAndBothListsAndTheNextStartLoadsThem()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.TrackProxy = new TrackProxy();
			m.Log = new Common.Log(new ADODB.ConnectionClass(), "Log");
			m.Settings = Settings.Load(FileNames.Settings);
			m.Autoresponders = Autoresponders.Deserialize(FileNames.Autoresponders);
			m.FollowupAutoresponders = Autoresponders.Deserialize(FileNames.FollowupAutoresponders);
			int interval = m.Settings.Scheduler.Interval + 1;
			m.Settings.Scheduler.Interval = interval;
			Autoresponder simple = new Autoresponder(m.Autoresponders);
			m.Autoresponders.Add(simple);
			simple.Name = "Simple " + interval;
			Autoresponder followup = new Autoresponder(m.FollowupAutoresponders);
			m.FollowupAutoresponders.Add(followup);
			followup.Name = "Followup " + interval;

			m.Stop();

			Assert.Equal(interval, Settings.Load(FileNames.Settings).Scheduler.Interval);
			Assert.Equal(simple.Name, Autoresponders.Deserialize(FileNames.Autoresponders).GetByID(simple.ID).Name);
			Assert.Equal(followup.Name, Autoresponders.Deserialize(FileNames.FollowupAutoresponders).GetByID(followup.ID).Name);
			m.Autoresponders.RemoveAt(m.Autoresponders.IndexOf(simple));
			m.FollowupAutoresponders.RemoveAt(m.FollowupAutoresponders.IndexOf(followup));
			m.DeleteTrashDirectories();
		}

		// A follow-up list file that can't be read is kept as .bak when the empty list that takes its place is saved, and
		// while it is kept, the start deletes none of the autoresponders' folders.
		[Fact]
		public void AnUnreadableListIsKeptWithItsAutorespondersFolders()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			m.TrackProxy = new TrackProxy();
			m.Settings = new Settings();
			m.Autoresponders = Autoresponders.Deserialize(FileNames.Autoresponders);
			m.FollowupAutoresponders = Autoresponders.Deserialize(FileNames.FollowupAutoresponders);
			Autoresponder followup = new Autoresponder(m.FollowupAutoresponders);
			m.FollowupAutoresponders.Add(followup);
			followup.CloseDatabase();
			byte[] saved = File.ReadAllBytes(FileNames.FollowupAutoresponders);
			File.WriteAllText(FileNames.FollowupAutoresponders, "unreadable");

			m.FollowupAutoresponders = Autoresponders.Deserialize(FileNames.FollowupAutoresponders);
			m.DeleteTrashDirectories();
			m.FollowupAutoresponders.Serialize();

			Assert.Empty(m.FollowupAutoresponders);
			Assert.True(Directory.Exists(followup.dirName));
			Assert.Equal("unreadable", File.ReadAllText(FileNames.FollowupAutoresponders + ".bak"));
			File.WriteAllBytes(FileNames.FollowupAutoresponders, saved);
			File.Delete(FileNames.FollowupAutoresponders + ".bak");
			m.FollowupAutoresponders = Autoresponders.Deserialize(FileNames.FollowupAutoresponders);
			m.FollowupAutoresponders.RemoveAt(m.FollowupAutoresponders.Count - 1);
			m.DeleteTrashDirectories();
		}

		// The outside databases saved in databases.bin are opened at start, and their tables are listed for the export.
		[Fact]
		public void SavedDatabaseOpensAtStartAndListsItsTables()
		{
			Common.Database saved = new Common.Database();
			saved.DatabaseName = "Contacts";
			saved.cnstring = string.Format(m.cnstringTemplate, Seed("ContactLists.mdb"));
			Common.Databases databases = new Common.Databases();
			databases.Add(saved);
			Common.BinarySerializer.Serialize(FileNames.Databases, databases);

			databases = Common.Databases.Deserialize(FileNames.Databases);
			new Common.DBConnectionsManager().Open(databases[0]);

			Assert.Contains("Addresses", databases["Contacts"].GetTableNames());
			databases[0].cn.Close();
			File.Delete(FileNames.Databases);
		}

		// The licence server refuses every key: nothing is stored and the program stays the Free edition.
		[Fact]
		public void RegisteringIsRefusedAndTheEditionStaysFree()
		{
			m.Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", m.HKEY);

			Assert.False(m.Registration.Register("ABCD-EFGH"));
			m.CheckRegistration();

			Assert.True(m.Registration.IsTrial);
			Assert.Equal(100, m.EmailsPerSessionLimit);
			Assert.Equal("Email Autoreponder Free", m.EditionName);
			RegistryKey key = Registry.LocalMachine.OpenSubKey(m.HKEY);
			Assert.True(key == null || key.GetValue("ProductKey") == null);
		}
	}
}
