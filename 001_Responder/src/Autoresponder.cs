/*
 * Represents one autoresponder: its settings, counters and its own folder holding a copy of a
 * template .mdb database. Constructing one allocates the next numeric folder, copies the template
 * into it and opens an ADODB connection, over which the email folder tables and contacts are
 * wrapped. Settings persist through SerialHelper, while the connection and folder wrappers are not
 * serialized and are rebuilt by reopening the database after deserialization. OpenDatabase depends
 * on fileNameDB, so InitDirNames must run first, and CloseDatabase must run before the folder is
 * deleted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using System.Web.Services.Protocols;

using ADODB;

using Common;

namespace Responder
{
	[Serializable()]
	public class Autoresponder: ISerializable
	{
		public bool Checked = true;
		public Autoresponders Autoresponders;
		public Common.Accounts Accounts = new Common.Accounts();
		public AutoresponderType Type;
		public int ID;
		public string Name;
		public string Description;
		public AutoresponderMessages Messages;

		public Conditions OptInConditions = new Conditions();
		
		public int TrackID;
		public ResponseActions OptInResponseActions;
		
		public bool OptoutEnabled;
		public Conditions OptoutConditions = new Conditions();
		public ResponseActions OptOutResponseActions;

		public AdvancedOptions AdvancedOptions = new AdvancedOptions();
		public LoopingProtection LoopingProtection = new LoopingProtection();

		/// <summary>
		/// These members are never stored; the deserialization constructor recreates them by
		/// calling OpenDatabase.
		/// </summary>
		[NonSerialized()]
		public ADODB.ConnectionClass  cn       = new ADODB.ConnectionClass();

		[NonSerialized()]
		public Emails Inbox;
		[NonSerialized()]
		public Emails Processed;
		[NonSerialized()]
		public Emails Outgoing;
		[NonSerialized()]
		public Emails Sent;
		[NonSerialized()]
		public Emails Bounce;
		[NonSerialized()]
		public Emails Loop;
		[NonSerialized()]
		public Emails SearchEmails;
		[NonSerialized()]
		public Contacts Contacts;
		
		public string Log;
		public int LoadedCount;
		public int ProcessedCount;
		public int BouncedCount;
		public int LoopingCount;
		public int SentCount;
		public int ForwardedCount;
		public int ResentOutgoingCount;
		public int FolowupSentCount;
		public int TotalLoadedCount;
		public int TotalProcessedCount;
		public int TotalBouncedCount;
		public int TotalLoopingCount;
		public int TotalSentCount;
		public int TotalForwardedCount;
		public int TotalResentOutgoingCount;
		public int TotalFolowupSentCount;

		public string dirName;
		public string fileNameDB;


		public Autoresponder(Autoresponders autoresponders)
		{
			Autoresponders = autoresponders;
			// The type is Followup only when the owning collection compares equal to
			// m.FollowupAutoresponders; any other collection gives Simple.
			Type = autoresponders == m.FollowupAutoresponders ? AutoresponderType.Followup : AutoresponderType.Simple;
			// The shared counter is incremented before it is read, so a last value of 41 gives
			// this autoresponder TrackID 42.
			TrackID = ++m.TrackProxy.LastCampaingID;

			// This call must come before OpenDatabase because it sets ID and fileNameDB, which the
			// connection string is built from.
			CreateDirectory();
			Messages = new AutoresponderMessages(this);
			Messages.Add(new AutoresponderMessage(this));

			OptInResponseActions = new ResponseActions(this);
			OptOutResponseActions = new ResponseActions(this);

			OpenDatabase();
		}

		public void InitDirNames()
		{
			dirName = string.Format("{0}\\{1}", Folders.Autoresponders, ID);
			fileNameDB = string.Format("{0}\\Autoresponder.mdb", dirName);
		}

		/// <summary>
		/// Returns the largest subfolder name read as a number, or -1 when there are none, so the
		/// first autoresponder gets ID 0. Int32.Parse throws on any subfolder whose name is not an
		/// integer.
		/// </summary>
		static public int GetMaxID(string path)
		{
			System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
			System.IO.DirectoryInfo[] subdirs = dir.GetDirectories();
			int max = -1;

			for(int j = 0; j < subdirs.Length; j++)
			{
				int dirID = Int32.Parse(subdirs[j].Name);
				if(dirID > max) max = dirID;
			}
			return max;
		}

		public void CreateDirectory()
		{
			// With existing folders 0, 3 and 7 the new ID is 8; gaps left by deleted folders are
			// not reused.
			ID = GetMaxID(Folders.Autoresponders) + 1;

			InitDirNames();

			System.IO.Directory.CreateDirectory(Folders.Autoresponders + "\\" + ID.ToString());
			System.IO.Directory.CreateDirectory(Folders.Autoresponders + "\\" + ID.ToString() + "\\messages");

			// File.Copy without an overwrite flag throws if the database file already exists in
			// that folder.
			System.IO.File.Copy(FileNames.AutoresponderDBTemplate, fileNameDB);
		}

		public void DeleteDirectory()
		{
			try
			{
				// The database is closed first so that its file can be removed along with the
				// folder; any failure is shown through ExMgr.Alert and is not rethrown.
				CloseDatabase();
				string dirName = string.Format("{0}\\{1}", Folders.Autoresponders, ID);
				System.IO.Directory.Delete(dirName, true);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}


		public void OpenDatabase()
		{
			string cnstring = string.Format(m.cnstringTemplate, fileNameDB);
			// Each call replaces cn with a new connection; the folder wrappers below are recreated
			// over it.
			cn = new ADODB.ConnectionClass();
			cn.Open(cnstring, "","",-1);

			Inbox = new Emails(cn, "inbox");
			Processed = new Emails(cn, "processed");
			Outgoing = new Emails(cn, "outgoing");
			Sent = new Emails(cn, "sent");
			Bounce = new Emails(cn, "bounce");
			Loop = new Emails(cn, "loop");
			SearchEmails = new Emails(cn, "searchemails");
			Contacts = new Contacts(cn);
		}

		public void CloseDatabase()
		{
			Inbox.Close();
			Processed.Close();
			Outgoing.Close();
			Sent.Close();
			Bounce.Close();
			Loop.Close();
			SearchEmails.Close();
			Contacts.Close();
			Tools.Close(cn);
		}

		#region Serialization
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		private Autoresponder(SerializationInfo info, StreamingContext context)
		{
			SerialHelper.SetObjectData(this, info, context);
			// A saved object whose TrackID was never set (0) gets a fresh number when it is
			// loaded.
			if(TrackID == 0) TrackID = ++m.TrackProxy.LastCampaingID;
			// This relies on dirName and fileNameDB having been restored from the serialized data.
			OpenDatabase();
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerialHelper.GetObjectData(this, info, context);
		}
		#endregion

		public void FillFieldsFromEmail(CDO.Message message, Email Email)
		{
			message.From = Email.FillFieldsIn(message.From);
			message.To = Email.FillFieldsIn(message.To);
			message.Subject = Email.FillFieldsIn(message.Subject);
			message.HTMLBody = Email.FillFieldsIn(message.HTMLBody);
			// Every "Body" in the text body, including inside longer words, becomes "TextBody"
			// before the fields are filled in.
			message.TextBody = Email.FillFieldsIn(message.TextBody.Replace("Body", "TextBody"));
		}
	}

	[Serializable()]
	public class ResponseActions
	{
		public bool Forward;
		public string ForwardTo;
		public ForwardedMessageOptions ForwardedMessageOptions = new ForwardedMessageOptions();

		public bool SendNew;
		public string SendNewTo;
		public AutoresponderMessages NewMessages;
		
		/// <summary>
		/// Each action set starts with one message bound to the owning autoresponder.
		/// </summary>
		public ResponseActions(Autoresponder Autoresponder)
		{
			NewMessages = new AutoresponderMessages(Autoresponder);
			NewMessages.Add(new AutoresponderMessage(Autoresponder));
		}
	}

	[Serializable()]
	public class AdvancedOptions
	{
		public bool ForwardAllUnprocessedMessages;
		public string  ForwardAllUnprocessedMessagesTo;

		public bool CannotDeliver;
		public bool SenderBlocked;
		public bool TemporaryDeliveryFail;
		/// <summary>
		/// Among these options, returned-message handling is the only one that starts enabled.
		/// </summary>
		public bool ReturnedMessageHandling = true;
	}

	[Serializable()]
	public class LoopingProtection
	{
		public bool XLoop;
		public bool FEAXLoop;
		public bool UID;
	}
}
