/*
 * Keeps a registry of Access .mdb files and runs file-level maintenance on them. Each
 * ContactsDatabase ties a name and folder to one file path, opens an ADODB connection to it
 * through the Jet provider, and can compact, back up or restore that file by copying and moving
 * files. ContactsDatabases is a SortedList keyed by database name that records which entry is
 * current. Its Add, Remove, RemoveAt, indexer setters and Current setter each write the whole list
 * back to fileName. Deserialize is what sets fileName and re-links every entry's parent, so a list
 * should come from it before being changed or opened.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ADODB;

using Common;

namespace ContactLists
{
	[Serializable]
	public class ContactsDatabase : ISerializable
	{
		/// <summary>
		/// Not serialized, so after loading it is null and Status reports Closed until Open runs.
		/// </summary>
		[NonSerialized] public ConnectionClass cn;
		[NonSerialized] public string cnstring;
		public static string cnstringTemplate = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";
		/// <summary>
		/// Set by ContactsDatabases.Add and Deserialize; IsCurrent dereferences it.
		/// </summary>
		public ContactsDatabases parent;

		public string FileName = "";
		public string Name = "";
		public string Path = "";

		/// <summary>
		/// Copied by CreateDatabase and by ContactsDatabases.Open to make a new empty database.
		/// </summary>
		public static string TemplDatabaseFileName = Application.StartupPath + "\\data\\ContactLists.mdb";

		public ContactsDatabase(string Name, string Path)
		{
			this.Name = Name;
			this.Path = Path;
			// Built only here, so later changes to Name or Path do not move FileName; e.g. "Work"
			// in "C:\Data" gives "C:\Data\Work.mdb".
			FileName = Path + "\\" + Name + ".mdb";
		}
		public long Size { get { return GetSize(); } }
		/// <summary>
		/// A reference comparison with the list's Current entry.
		/// </summary>
		public bool IsCurrent { get { return this == parent.Current; } }
		public DatabaseStatusEnum Status 
		{ get
		  {
			  try
			  {
				  // The checks run in order: a missing file wins over any connection state, and a
				  // null connection means Open was never called or did not succeed.
				  if (!File.Exists(FileName)) 
				  {
					  return DatabaseStatusEnum.DoesntExist;
				  }
				  else
				  {
					  if (cn == null) return DatabaseStatusEnum.Closed;
					  // ADO reports a closed connection as state 0.
					  if (cn.State == 0) return DatabaseStatusEnum.ConnectionOpenedWithErrors;
					  return DatabaseStatusEnum.ConnectionOpenedSucessfucly;
				  }
			  }
			  catch(Exception ex) 
			  {
				  ExMgr.Alert(ex);
				  return DatabaseStatusEnum.ConnectionOpenedWithErrors;
			  }
		  }
		}
		public long GetSize()
		{
			FileInfo fi = new FileInfo(FileName);
			// Integer division gives whole megabytes; a 1,572,864-byte file shows 1 and anything
			// under 1 MB shows 0.
			if (fi.Exists) return fi.Length/(1024*1024);
			else return 0;
		}
		public void CreateDatabase()
		{
			FileInfo fi = new FileInfo(FileName);
			// An existing file is kept as is rather than replaced by the template.
			if (!fi.Exists) File.Copy(TemplDatabaseFileName, FileName);
		}
		public bool Open()
		{
			try
			{
				cnstring = String.Format(cnstringTemplate, FileName);
				cn = new ConnectionClass();
				cn.Open(cnstring, "", "", -1);
				// Errors from the upgrade land in the same catch as connection errors.
				Lists.UpgradeDatabase(cn);

				return true;
			}
			catch (Exception ex) 
			{
				// A connection the upgrade failed on is closed again, so Status does not call it
				// opened.
				Common.Tools.Close(cn);
				ExMgr.Error(ContactLists.Properties.messages.Can_not_open_main_database, ex);
				return false;
			}
		}
		public void CompactDatabase()
		{
			try
			{
				if (!File.Exists(this.FileName)) return;

				// A failed delete of the lock file is only alerted and compacting goes on.
				string lockfilename = this.Path + "\\" + this.Name + ".ldb";
				if (File.Exists(lockfilename))
				{
					try { File.Delete(lockfilename); }
					catch (Exception ex) { ExMgr.Alert(ex); }
				}

				string tmpfilename = this.Path + "\\" + this.Name + "_compacted.mdb";
				string oldfilename = this.Path + "\\" + this.Name + "_old.mdb";

				string compactedcnstring = String.Format(ContactsDatabase.cnstringTemplate, tmpfilename);
				try
				{
					JRO.JetEngineClass jet = new JRO.JetEngineClass();
					// A leftover copy from an earlier run is removed first, because the compact
					// target must not already exist.
					if (File.Exists(tmpfilename)) File.Delete(tmpfilename);

					// The first argument is the live file and the second, held in compactedcnstring,
					// is the compacted copy.
					jet.CompactDatabase(String.Format(ContactsDatabase.cnstringTemplate, this.FileName), compactedcnstring);
					if (File.Exists(tmpfilename)) 
					{
						if (File.Exists(oldfilename)) File.Delete(oldfilename);
						// The previous file is kept as "_old"; an older "_old" is deleted first
						// because File.Move does not overwrite.
						File.Move(this.FileName, oldfilename);
						File.Move(tmpfilename, this.FileName);
					}
					Dialogs.Information(ContactLists.Properties.messages.Operation_is_completed);
				}
				catch (Exception ex) 
				{
					ExMgr.Alert(ex);
				}
				finally
				{
					try
					{
						// If the swap stopped between the two moves, the main file is brought back
						// from "_old" or else from the compacted copy.
						if (!File.Exists(this.FileName))
						{
							if (File.Exists(oldfilename)) File.Move(oldfilename, this.FileName);
							else if (File.Exists(tmpfilename)) File.Move(tmpfilename, this.FileName);
						}
					}
					catch (Exception ex)
					{
						ExMgr.Alert(ex);
					}
				}
			}
			catch (Exception ex) 
			{
				ExMgr.Error(ContactLists.Properties.messages.Operation_failed, ex);
			}
		}
		public void BackupDatabase()
		{
			try
			{
				String savefilename = Dialogs.SelectFileForSave("Access database|*.mdb", "Save database");

				if (savefilename == null) return;
				// Copy without overwrite, so picking an existing file throws and is reported as a
				// failed backup.
				File.Copy(FileName, savefilename);
				Dialogs.Information(ContactLists.Properties.messages.Backup_Completed);
			}
			catch (Exception ex)
			{
				ExMgr.Error(ContactLists.Properties.messages.Backup_Failed, ex);
			}
		}
		public void RestoreDatabase()
		{
			try
			{
				if (Dialogs.Confirm(ContactLists.Properties.messages.Current_data_will_be_deleted + "\r" + ContactLists.Properties.messages.Please_Confirm_Operation) != DialogResult.OK) return;
				String openfilename = Dialogs.SelectFile("Access database|*.mdb");

				if (openfilename == null) return;
				if (!File.Exists(openfilename))
				{
					Dialogs.Error("Wrong folder, database '" + openfilename + "' doesnt exist");
					return;
				}

				// Overwrites the database file in place; the box closes the current database's
				// connection before calling this.
				File.Copy(openfilename, Path + "//" + Name + ".mdb", true);
				Dialogs.Information(ContactLists.Properties.messages.Restore_Completed);
			}
			catch (Exception ex)
			{
				ExMgr.Error(ContactLists.Properties.messages.Restore_Failed, ex);
			}
		}
		/// <summary>
		/// Fields are restored only through SerialHelper; the public constructor does not run.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		private ContactsDatabase(SerializationInfo info, StreamingContext context) 
		{
			SerialHelper.SetObjectData(this, info, context);
		}
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerialHelper.GetObjectData(this, info, context);
		}
	}

	[Serializable]
	public class ContactsDatabases : SortedList
	{
		/// <summary>
		/// Saved with the list, so the chosen database survives a restart.
		/// </summary>
		private ContactsDatabase current;
		[NonSerialized] public IsUsed isUsed;

		/// <summary>
		/// Indexes follow the list's sorted order by name, not insertion order.
		/// </summary>
		public ContactsDatabase this[int index] 
		{
			get { return (ContactsDatabase) GetByIndex(index); } 
			set
			{
				SetByIndex(index, value);
				Serialize();
			}
		}
		public ContactsDatabase this[string name]
		{
			get { return (ContactsDatabase) base[name]; } 
			set
			{
				base[name] = value;
				Serialize();
			}

		}
		public void Add(ContactsDatabase item)
		{
			// A duplicate name throws here, before parent is set or anything is saved.
			base.Add(item.Name, item);
			item.parent = this;
			Serialize();
		}
		public void RemoveAt(int i)
		{
			base.RemoveAt(i);
			Serialize();
		}
		public void Remove(string key)
		{
			base.Remove(key);
			Serialize();
		}

		public delegate bool IsUsed(string name);
		public ContactsDatabase Current 
		{ 
			get { return current; } 
			set 
			{ 
				current = value;
				Serialize();
			} 
		}
		public string fileName;
		/// <summary>
		/// Entries whose files are gone are dropped; if none remain, a "ContactLists" entry in
		/// DefaultFolder is created and made current.
		/// </summary>
		public void Open(string DefaultFolder, string ContactsDatabasesFileName)
		{
			if (Count>0) CheckContactsDatabases();

			if (Count == 0)
			{
				string mainFile = DefaultFolder + "\\ContactLists.mdb";
				string oldMainFile = DefaultFolder + "\\ContactLists_old.mdb";
				if (!File.Exists(mainFile))
				{
					// The "_old" copy is the file CompactDatabase leaves behind for this name.
					if (File.Exists(oldMainFile)) File.Copy(oldMainFile, mainFile);
					else if (File.Exists(ContactsDatabase.TemplDatabaseFileName)) File.Copy(ContactsDatabase.TemplDatabaseFileName, mainFile);
				}

				ContactsDatabase db = new ContactsDatabase("ContactLists", DefaultFolder);
				this.Add(db);
				this.Current = db;
			}
			if (Current == null) Current = this[0];
		}
		/// <summary>
		/// Missing entries are collected first and removed afterwards, because removing while
		/// indexing would shift later entries and skip some.
		/// </summary>
		public void CheckContactsDatabases()
		{
			bool bCurrentReady = true;

			ArrayList items = new ArrayList();
			for (int i=0; i<Count; i++)
			{
				ContactsDatabase db = this[i];
				if (!File.Exists(db.FileName)) items.Add(db);
			}

			for (int i=0; i<items.Count; i++)
			{
				ContactsDatabase db = (ContactsDatabase) items[i];
				Remove(db.Name);
				// Still valid after removal, since the entry keeps its parent and Current still
				// points at it.
				if (db.IsCurrent) bCurrentReady = false;
			}
			if (!bCurrentReady && Count>0) 
			{
				this.Current = this[0];
				Serialize();
			}
		}
		public void Refresh()
		{
			for (int i=0; i<Count; i++)
			{
				this[i].GetSize();
			}
		}
		public void Serialize()
		{
			BinarySerializer.Serialize(fileName, this);
		}
		public static ContactsDatabases Deserialize(string fileName)
		{
			ContactsDatabases item = null;
			try
			{
				// A load failure is only alerted and yields an empty list.
				item = (ContactsDatabases) BinarySerializer.Deserialize(fileName);
			}
			catch(Exception ex) { ExMgr.Alert(ex); }

			if (item == null) item = new ContactsDatabases();
			for (int i=0; i<item.Count; i++)
			{
				item[i].parent = item;
			}
			// Set after loading so later saves go back to the same file.
			item.fileName = fileName;
			item.Refresh();
			return item;
		}
	}
}
