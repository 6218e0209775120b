/*
 * Keeps e-mail contacts in a Contacts database table reached through an ADO connection. Contact
 * wraps one row as a set of named in-memory fields, and its typed properties read and write those
 * fields. Contacts builds SQL to add, update, remove, unsubscribe and look up rows. Its
 * constructor opens a browsable table ordered by the shared sort column, which the EOF and Move
 * members step through. Calls from other threads go through ThreadSafeAdd and ThreadSafeUpdate,
 * which run Add or Update on the main form's thread. The add, update, remove and lookup methods
 * catch their own exceptions and report them through ExMgr.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ADODB;
using ADODBComponents;
using Common;
using Common.Data;

namespace Responder
{
	/// <summary>
	/// One contact row held as named fields; the constructor creates every field the properties
	/// use, so reading a property before loading gives these defaults (Id 0, Followup 0, Active
	/// true, the others empty strings).
	/// </summary>
	[ Serializable ]
	public class Contact 
	{
		/// <summary>
		/// Keyed by column name, so GetContact can copy a recordset row into it column by column.
		/// </summary>
		public MemFields Fields;		
		public int ID { get{ return Convert.ToInt32(Fields[ "Id" ].Value); } set{ Fields[ "Id" ].Value = value; } }
		public DateTime Date { get{ return Convert.ToDateTime(Fields[ "Date" ].Value); } set{ Fields[ "Date" ].Value = value; } }
		public DateTime LastSent 
		{ 
			get
			{ 
				// A database null means the contact has never been sent to; it is reported as
				// DateTime.MinValue instead of failing the conversion.
				if(Fields[ "LastSent" ].Value == DBNull.Value)
					return DateTime.MinValue;

				return Convert.ToDateTime(Fields[ "LastSent" ].Value);
			}
			set{ Fields[ "LastSent" ].Value = value; } 
		}
		public string Email { get{ return Convert.ToString(Fields[ "Email" ].Value); } set{ Fields[ "Email" ].Value = value; } }
		public string Name { get{ return Convert.ToString(Fields[ "Name" ].Value); } set{ Fields[ "Name" ].Value = value; } }
		public int FollowUp { get{ return Convert.ToInt32(Fields[ "Followup" ].Value); } set{ Fields[ "Followup" ].Value = value; } }		
		public bool Active { get{ return Convert.ToBoolean(Fields[ "Active" ].Value); } set{ Fields[ "Active" ].Value = value; } }

		public Contact()
		{
			Fields = new MemFields();
			Fields.Add( "Id", 0 );
			Fields.Add( "Date", "" );
			Fields.Add( "LastSent", "" );			
			Fields.Add( "Email", "" );
			Fields.Add( "Name", "" );
			Fields.Add( "Followup", 0 );
			Fields.Add( "Active", true );
		}
	}

	/// <summary>
	/// Each instance works against the one connection it was created with; the sort column, field
	/// mappings and registration are static and shared by every instance.
	/// </summary>
	public class Contacts : Interfaces.iContacts
	{	
		//
		// window info
		//
		public string Name;
		public string Comments;

		//
		// order
		//
		public static string orderBy = "Email";
		public bool Sorted;

		public bool cleanCount;
		public bool dirty;		
		public bool Blocked;
		/// <summary>
		/// Holds the result of the last count query, from whichever of GetContactsCount or
		/// GetUnsubscribeCount ran last.
		/// </summary>
		public int Count;
		/// <summary>
		/// ra receives the records-affected output of Connection.Execute in Clear.
		/// </summary>
		protected object ra, prms;
		public ADODB.ConnectionClass cn;
		public DataTable dataTable;

		//
		// static
		//
		public static TableViewInfo TableViewInfo, TableViewInfoFollowUp;
		/// <summary>
		/// Maps each of the four editable properties to the column of the same name; it is filled
		/// once by the static constructor.
		/// </summary>
		public static FieldMappings FieldMappings = new FieldMappings();
		public ADODBComponents.AdoDynamicTable table;
		/// <summary>
		/// Built once in the constructor so the thread-safe methods can hand Add and Update to
		/// Control.Invoke.
		/// </summary>
		private DelegateOnSave handleOnAdd;
		private DelegateOnSave handleOnUpdate;
		public static MemFields RecipientFields;
		public static Registration Registration = new Registration();

		static Contacts()
		{
			FieldMappings.Add( new FieldMapping( "Email", "Email" ) );
			FieldMappings.Add( new FieldMapping( "Name", "Name" ) );					
			FieldMappings.Add( new FieldMapping( "Followup", "Followup" ) );					
			FieldMappings.Add( new FieldMapping( "Active", "Active" ) );					
		}

		/// <summary>
		/// Opens the browsable table at once, so EOF and the Move methods work straight after
		/// construction.
		/// </summary>
		public Contacts(ADODB.ConnectionClass connection)
		{
			cn = connection;
			handleOnAdd = new DelegateOnSave(Add);
			handleOnUpdate = new DelegateOnSave(Update);
			Open();
		}

		internal int Ok = -1;
		internal int Bad = -1;
		internal int Unverified = -1;
		internal int Unknown = -1;
		internal int BrokenVerifying = -1;
	

		//
		// get the component containing the data, so that we can display it in a grid for example
		//
		public AdoDynamicTable GetTable()
		{
			// Makes a new table on each call, opened on the shared connection over every column
			// and sorted by the static orderBy (Email by default).
			AdoDynamicTable newTable = new AdoDynamicTable();
			newTable.Open( cn, "Contacts", "*", "", orderBy );		
			return newTable;
		}

		//
		// get records for the contacts in disconnected mode
		//
		public ADODB.Recordset	GetRecordset()
		{		
			// Returns the table opened by Open, the same object EOF and the Move members use, so
			// moving through it moves them too.
			return table;
		}

		//
		// counts
		//
		public void LoadAllRecords()
		{
			// Rebuilds dataTable from scratch: the columns come from the recordset's fields with
			// ADO types turned into .NET types, then each row is copied value by value in column
			// order.
			string sql = "select * from Contacts";

			Recordset rs = DBTools.GetRecordset( cn, sql );
			
			//
			// load data into memory
			//
			if(dataTable == null)
			{
				dataTable = new DataTable( "Contacts" );
			}
			else
			{
				// An existing table is emptied of rows before its columns are replaced.
				dataTable.Clear();
			}

			dataTable.Columns.Clear();
			for( int i = 0; i < rs.Fields.Count; i++)
			{
				dataTable.Columns.Add( rs.Fields[i].Name, AdoFunctions.ConvertADOTypeToSystem( rs.Fields[i].Type ) );
			}

			// When EOF and BOF are both set the result is empty, and the table keeps its columns
			// with no rows.
			if(!rs.EOF && !rs.BOF)
			{
				while(!rs.EOF)
				{
					DataRow row = dataTable.NewRow();
					for( int i = 0; i < rs.Fields.Count; i ++)
					{
						row[i] = rs.Fields[i].Value;
					}
					dataTable.Rows.Add( row );
					rs.MoveNext();
				}
			}						
		}

		public int GetContactsCount()
		{		
			string sql = "select count(*) from Contacts";

			Count = DBTools.GetCount( cn, sql );
			
			return Count;
		}

		public int GetUnsubscribeCount()
		{		
			// Counts unsubscribed contacts (Active false) and, like GetContactsCount, overwrites
			// Count.
			string sql = "select count(*) from Contacts where active = false";

			Count = DBTools.GetCount( cn, sql );
			
			return Count;
		}
		//
		// functioning
		//
		public void Open()
		{			
			table = GetTable();
		}

		public void Close()
		{
			if(table!=null)
			{
				// Only an open table is closed, and closing it also closes the table's active
				// connection; a null or already closed table is left alone.
				if(table.State == (int) ObjectStateEnum.adStateOpen)
				{
					table.Close();
					((ADODB.Connection) table.ActiveConnection).Close();
				}
			}		
		}

		public bool EOF
		{
			get{ return table.EOF; }
		}

		public void MoveFirst()
		{
			table.MoveFirst();
		}

		public void MoveNext()
		{
			table.MoveNext();
		}

		public void Clear()
		{
			string sql = "delete from Contacts";
			// Removes every contact; adExecuteNoRecords tells ADO that no rows come back, and the
			// affected count goes into ra.
			cn.Execute( sql, out ra, (int) ADODB.ExecuteOptionEnum.adExecuteNoRecords );

		}		
		
		private delegate void DelegateOnSave(Contact contact);
		
		public void ThreadSafeAdd( Contact contact )
		{
			try
			{
				// Control.Invoke runs Add on the thread that owns the main form and waits for it
				// to finish; a failure of the Invoke call itself is alerted here.
				StaticCommon.MainForm.Invoke( handleOnAdd, new object[] { contact } );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}

		/// <summary>
		/// A row of an import: its e-mail address, name and status.
		/// </summary>
		void Interfaces.iContacts.ThreadSafeAdd( ContactLists.Recipient recipient )
		{
			// Maps an imported recipient onto a new contact; its subscription status becomes
			// Active, and Followup keeps its default of 0.
			Contact contact = new Contact();
			contact.Email = recipient.Email;
			contact.Name = recipient.Name;
			contact.Active = recipient.SubscriptionStatus;
			ThreadSafeAdd( contact );
		}

		public void Add( Contact contact )
		{
			try
			{
				// Addresses already stored are skipped silently, so importing the same address
				// twice adds only one row.
				if(this.Exists( contact.Email )) return;
				// The date goes in as the ? parameter holding the current time; Followup and
				// Active are written as literals, e.g. Followup 2 and Active true give "',
				// ?,2,True)".
				string sql = "INSERT INTO Contacts (email, name, [date], followup, Active) "
					+ "VALUES ( '" + Common.sql.str(contact.Email) + "','" + Common.sql.str(contact.Name) + 
					"', ?," + contact.FollowUp + "," + contact.Active + ")";
				DBTools.Execute( cn, sql, System.DateTime.Now );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}

		public void ThreadSafeUpdate( Contact contact )
		{
			try
			{
				StaticCommon.MainForm.Invoke( handleOnUpdate, new object[] { contact } );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}

		public void Update( Contact contact )
		{
			try
			{
				// Matches the row by contact.ID, so the contact should come from the database,
				// e.g. from GetContactByID or GetContactByEmail.
				string cmdText = "UPDATE Contacts SET "
					+ "Email = '{0}', Name = '{1}', Followup = {2}, Active = {3}, LastSent = ? "
					+ "WHERE Id = {4}";

				// The placeholders follow the argument order: {0} Email, {1} Name, {2} FollowUp,
				// {3} Active (written True or False), {4} ID.
				string sql = String.Format( cmdText, Common.sql.str(contact.Email), Common.sql.str(contact.Name), contact.FollowUp, contact.Active, contact.ID );
				
				// The field's own value, so an unsent contact's LastSent stays empty (null).
				DBTools.Execute( cn, sql, contact.Fields[ "LastSent" ].Value );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}
		
		public void Remove( Contact contact )
		{
			try
			{
				// Deletes by Id only; no other field of the contact is read.
				string sql = "DELETE FROM Contacts WHERE Id=" + contact.ID;
				DBTools.Execute( cn, sql );			
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}

		public void Unsubscribe( string email )
		{
			try
			{
				// Marks every row with this address inactive rather than deleting it, so
				// GetUnsubscribeCount still counts it.
				string sql = String.Format( "UPDATE Contacts SET Active = False WHERE Email = '{0}'", Common.sql.str(email) );
				DBTools.Execute( cn, sql );			
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}


		public Contact GetContactByID( int ID  )
		{
			// If the query fails, this default contact (Id 0) is what gets returned.
			Contact contact = new Contact();
			
			try
			{
				string sql = "SELECT * FROM Contacts WHERE Id=" + ID.ToString();
				Recordset rs = DBTools.GetRecordset( cn, sql );
				contact = GetContact( rs );
				Tools.Close( rs );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}

			return contact;
		}

		public Contact GetContactByEmail( string email  )
		{
			// As in GetContactByID, a failure returns a default contact.
			Contact contact = new Contact();
			
			try
			{
				string sql = String.Format( "SELECT * FROM Contacts WHERE email='{0}'", Common.sql.str(email) );
				Recordset rs = DBTools.GetRecordset( cn, sql );
				contact = GetContact( rs );
				Tools.Close( rs );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}

			return contact;
		}

		public Contact GetContact( Recordset rs  )
		{
			Contact contact = new Contact();
			
			try
			{
				// Copies each column of the current row into the field of the same name; on error,
				// the fields copied so far are kept and the rest keep their defaults.
				for( int i=0; i<rs.Fields.Count; i++)
				{
					string name = rs.Fields[i].Name;
					contact.Fields[ name ].Value = rs.Fields[i].Value;
				}
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}

			return contact;
		}

		public bool Exists( string email )
		{
			bool exists = false;

			try
			{
				string sql = String.Format( "SELECT * FROM Contacts WHERE Email='{0}'", Common.sql.str(email) );
				ADODB.Recordset rs = DBTools.GetRecordset( cn, sql );				
				// A non-empty result means the address is stored; a failed query reports false.
				exists = !rs.EOF && !rs.BOF;
				Tools.Close( rs );
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}

			return exists;
		}


		public void ExportToTextFile( string dbfilename )
		{
			// Export runs only when the shared registration allows saving; otherwise the
			// free-version message is shown.
			if( Contacts.Registration.CanSave )
			{
				try
				{
					ContactLists.Export.Text.TextExportWizard exporter = new ContactLists.Export.Text.TextExportWizard();				
					// The wizard gets the database file, the table name, the current row count and
					// the follow-up view layout.
					exporter.Open( dbfilename, "Contacts", GetContactsCount(), TableViewInfoFollowUp );
				}
				catch( Exception ex )
				{
					ExMgr.Error( ex );
				}
			}
			else
			{
				Contacts.Registration.YouCantSaveMessage();				
			}
		}

		public DialogResult ImportFromTextFile()
		{
			try
			{
				TextImportWizard importer = new TextImportWizard();
				// Returns the wizard's own result; Cancel is also returned when the wizard throws.
				return importer.Open( this );
			}
			catch( Exception ex )
			{
				ExMgr.Error( ex );
			}
			return DialogResult.Cancel;
		}

	}
}
