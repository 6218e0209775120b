using System;
using System.Data;
using System.IO;
using ADODB;
using Common;
using Common.Data;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The program's databases over the ADODB stand-in: the log, and each autoresponder's mail tables and contacts.
	public class DataLayerTests
	{
		// A start without a log database: CheckDatabase seeds it, here from the log_old.mdb that compaction leaves, as the
		// test host's folder holds no data\\log.mdb.
		static ConnectionClass StartWithoutLog()
		{
			File.Delete(FileNames.Log);
			File.Copy(Seed("log.mdb"), Folders.Data + "\\log_old.mdb", true);
			m.CheckDatabase();
			return OpenLog();
		}

		static ConnectionClass OpenLog()
		{
			ConnectionClass cn = new ConnectionClass();
			cn.Open(string.Format(m.cnstringTemplate, FileNames.Log), "", "", -1);
			return cn;
		}

		static int Count(Connection cn, string sql)
		{
			return DBTools.GetCount(cn, sql);
		}

		static Autoresponder NewAutoresponder()
		{
			FileNames.AutoresponderDBTemplate = Seed("Autoresponder.mdb");
			if (m.TrackProxy == null) m.TrackProxy = new TrackProxy();
			if (m.Settings == null) m.Settings = new Settings();
			return new Autoresponder(new Autoresponders { fileName = Path.GetTempFileName() });
		}

		// The first start seeds the log database; each start clears the entries past the age kept.
		[Fact]
		public void LogIsSeededWhenMissingAndOldEntriesCleared()
		{
			ConnectionClass cn = StartWithoutLog();
			Log log = new Log(cn, "Log");
			DBTools.Execute(cn, "INSERT INTO Log ([Date], Source, Action, Text) VALUES ('2000-01-01 00:00:00', 'Test', 'Old', '')");
			log.ThreadSafeAdd("Test", "New", "");

			log.Clear(new TimeSpan(30, 0, 0, 0));

			Assert.Equal(0, Count(cn, "SELECT Count(*) FROM Log WHERE Action = 'Old'"));
			Assert.Equal(1, Count(cn, "SELECT Count(*) FROM Log WHERE Action = 'New'"));
			cn.Close();
		}

		// Every alert and error goes to the log, where the Log tab reads it (newest first).
		[Fact]
		public void ErrorRaisedThroughExMgrLandsInLog()
		{
			ConnectionClass cn = StartWithoutLog();
			Log log = new Log(cn, "Log");
			delegateWriteToLog write = new delegateWriteToLog(log.ThreadSafeAdd);
			ExMgr.handlerWriteToLog += write;
			try
			{
				ExMgr.Alert(new InvalidOperationException("Mailbox locked"));
			}
			finally
			{
				ExMgr.handlerWriteToLog -= write;
			}

			DataRow entry = log.GetTable().Rows[0];
			Assert.Equal("Alert", entry["Source"]);
			Assert.Equal("Mailbox locked", entry["Action"]);
			cn.Close();
		}

		// Compacting swaps in a compacted log with the same entries and keeps the previous file as log_old.mdb.
		[Fact]
		public void CompactingTheLogKeepsItsEntriesAndTheOldCopy()
		{
			ConnectionClass cn = StartWithoutLog();
			new Log(cn, "Log").ThreadSafeAdd("Test", "Kept", "");
			cn.Close();
			string old = Folders.Data + "\\log_old.mdb";
			File.Delete(old);

			m.CompactDatabase(FileNames.Log);

			Assert.True(File.Exists(old));
			Assert.False(File.Exists(Folders.Data + "\\log_compacted.mdb"));
			cn = OpenLog();
			Assert.Equal(1, Count(cn, "SELECT Count(*) FROM Log WHERE Action = 'Kept'"));
			cn.Close();
		}

		// A contact is added once per address, found by its address in any case, changed, and unsubscribed.
		[Fact]
		public void ContactsAreAddedFoundByEmailAndUnsubscribed()
		{
			Autoresponder autoresponder = NewAutoresponder();
			try
			{
				Contacts contacts = autoresponder.Contacts;
				Contact contact = new Contact();
				contact.Email = "ann@example.com";
				contact.Name = "Ann O'Neil";
				contacts.Add(contact);
				contacts.Add(contact);
				Assert.Equal(1, contacts.GetContactsCount());

				Contact found = contacts.GetContactByEmail("Ann@Example.com");
				Assert.Equal("Ann O'Neil", found.Name);
				Assert.True(found.Active);
				found.FollowUp = 2;
				found.LastSent = new DateTime(2026, 3, 4, 5, 6, 7);
				contacts.Update(found);
				Contact changed = contacts.GetContactByID(found.ID);
				Assert.Equal(2, changed.FollowUp);
				Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), changed.LastSent);

				contacts.Unsubscribe("ann@example.com");
				Assert.Equal(1, contacts.GetUnsubscribeCount());
				Assert.False(contacts.GetContactByEmail("ann@example.com").Active);
			}
			finally
			{
				autoresponder.DeleteDirectory();
			}
		}
	}
}
