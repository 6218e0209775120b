/*
 * Stores one named contact list as rows of a shared Addresses table, selected by the ListName
 * column, and reads and writes those rows through ADO. A static constructor builds shared field
 * maps, grid column flags and two prepared commands, and Open binds those commands to Lists.cn
 * before Add or Update can run. Reads build SQL text filtered by the list name and return
 * recordsets, a cached dynamic table or the first 100 rows in a DataTable. Count caches the row
 * total, while cleanCount and needRefresh mark when a query or a table rebuild is due. Add,
 * Update, Rename and Clear raise Changed, and moves between lists adjust both lists' Count.
 */
namespace ContactLists
{
	using System;
    using System.Data;
    using System.IO;
	using System.Windows.Forms;
	using System.Reflection;
    using ADODB;
	using Common.Data;
    

	/// <summary>
	/// Contact list storage class
	/// </summary>
	[Serializable]
	public class List
	{
		/// <summary>
		/// Grid columns for list views, each paired with a boolean; the static constructor passes
		/// true for Email, StatusName, SMTPServer, SMTPServerReply and VerificationDate only.
		/// </summary>
		public static Common.TableViewInfo TableViewInfo;
		/// <summary>
		/// Template of every Addresses column with a default of the type the column expects, such
		/// as 0 for ID and StatusCode, true for SubscriptionStatus and the time of class load for
		/// SubscriptionDate.
		/// </summary>
		public static Common.MemFields RecipientFields;
		/// <summary>
		/// Maps display keys to Addresses column names, for example "Date" to VerificationDate and
		/// "Code" to StatusCode; it is static, so every list shares one map.
		/// </summary>
		public static Common.FieldMappings FieldMappings = new Common.FieldMappings();

		/// <summary>
		/// Import columns, each with a boolean; Email is the only one added with true.
		/// </summary>
		[NonSerialized]
		public static Common.FieldMappings ImportFieldMappings = new Common.FieldMappings();
		/// <summary>
		/// Replaced in the static constructor by a copy of ImportFieldMappings extended with the
		/// verification result keys.
		/// </summary>
		[NonSerialized]
		public static Common.FieldMappings ExportFieldMappings = new Common.FieldMappings();

		/// <summary>
		/// Same columns and flags as TableViewInfo except that Comments and URL are left out.
		/// </summary>
		[NonSerialized]
		public static Common.TableViewInfo ExportTableViewInfo = new Common.TableViewInfo();

		/// <summary>
		/// Holds at most the first 100 rows loaded by LoadFirstRecords. That method recreates the
		/// table when it is null, as it is after binary deserialization, because the field is not
		/// serialized.
		/// </summary>
		[NonSerialized]
		public System.Data.DataTable dataTable = new System.Data.DataTable("Addresses");

		/// <summary>
		/// Prepared INSERT shared by every List instance. Each Add overwrites its parameter values,
		/// so the values from one call stay in it until the next.
		/// </summary>
		[NonSerialized]
		private static readonly ADODB.CommandClass cmdInsert = new CommandClass();
		/// <summary>
		/// Prepared UPDATE shared by every List instance, filled anew by each Update.
		/// </summary>
		[NonSerialized]
		private static readonly ADODB.CommandClass cmdUpdate = new CommandClass();

		#region private fields
		/// <summary>
		/// Bound to this instance's Add and Update in the constructor, so ThreadSafeAdd and
		/// ThreadSafeUpdate can pass them to Control.Invoke, which takes a Delegate rather than a
		/// method group.
		/// </summary>
		[NonSerialized]
		private readonly DelegateOnSave handleOnAdd;
		[NonSerialized]
		private readonly DelegateOnSave handleOnUpdate;
		public bool Blocked;
		public string Comments;
		/// <summary>
		/// Cached row count for this list. GetCleanCount and RefreshStatistic set it from the
		/// database, while Add, Move, Remove and Clear adjust it in place without a query.
		/// </summary>
		public int Count;
		public string Name;
		/// <summary>
		/// Owning collection. GetRecordset, GetTable, LoadFirstRecords, RefreshStatistic and
		/// GetRecordsCountByCriteria return early when it is null.
		/// </summary>
		public Lists Parent;
		public bool Sorted;
		/// <summary>
		/// True once GetCleanCount has read Count from the database; while it is false, GetTable
		/// rebuilds its table on every call.
		/// </summary>
		public bool cleanCount;
		public bool isCheckedForSending;
		/// <summary>
		/// Set by Add, Move and Clear to make the next GetTable call rebuild its table; GetTable
		/// clears it again.
		/// </summary>
		public bool needRefresh;
		/// <summary>
		/// Per-StatusCode row counts filled by GetListStatistics, indexed by the code value itself.
		/// </summary>
		public int[] statescnt;
		[NonSerialized]
		public ADODBComponents.AdoDynamicTable table;
		#endregion

		/// <summary>
		/// -1 marks a statistic that has not been computed. RefreshStatistic resets Ok, Bad,
		/// Unverified and Unknown to -1 before querying, so a query that throws leaves -1 in every
		/// counter it did not reach.
		/// </summary>
		public int Bad = -1;
		public int BrokenVerifying = -1;
		public int Ok = -1;
		public int Unknown = -1;
		public int Unverified = -1;
		/// <summary>
		/// ORDER BY text used only by GetTable. GetRecordset and LoadFirstRecords build a local of
		/// the same name from Parent.orderBy, which hides this field inside them.
		/// </summary>
		public string orderBy = "Email";
		
		/// <summary>
		/// Runs once, before List is first used, and fills every static map and both commands. The
		/// order of each map's entries is set here, and the order of each command's parameters must
		/// match its placeholders.
		/// </summary>
		static List()
		{
			ImportFieldMappings.Add("Email", true);
			ImportFieldMappings.Add("Name", false);
			ImportFieldMappings.Add("URL", false);
			ImportFieldMappings.Add("Company", false);
			ImportFieldMappings.Add("Office", false);
			ImportFieldMappings.Add("Department", false);
			ImportFieldMappings.Add("JobTitle", false);
			ImportFieldMappings.Add("Country", false);
			ImportFieldMappings.Add("City", false);
			ImportFieldMappings.Add("State", false);
			ImportFieldMappings.Add("Zip", false);
			ImportFieldMappings.Add("Address", false);
			ImportFieldMappings.Add("Phone", false);
			ImportFieldMappings.Add("Fax", false);

			ImportFieldMappings.Add("Title", false);
			ImportFieldMappings.Add("FirstName", false);
			ImportFieldMappings.Add("LastName", false);
			ImportFieldMappings.Add("MiddleName", false);
			ImportFieldMappings.Add("Mobile", false);
			ImportFieldMappings.Add("Industry", false);

			// Keys are display names and values are Addresses columns; ID, Email, SMTPServer,
			// SMTPServerReply and Log map to columns of the same name.
			FieldMappings.Add("ID", "ID");
			FieldMappings.Add("Email", "Email");
			FieldMappings.Add("Date", "VerificationDate");
			FieldMappings.Add("Code", "StatusCode");
			FieldMappings.Add("Result", "StatusName");
			FieldMappings.Add("Description", "StatusDescription");
			FieldMappings.Add("SMTPServer", "SMTPServer");
			FieldMappings.Add("SMTPServerReply", "SMTPServerReply");
			FieldMappings.Add("Log", "Log");


			// Starts from a copy of the 20 import keys, in their order, and then appends the
			// result keys.
			ExportFieldMappings = ImportFieldMappings.Clone();
			ExportFieldMappings.Add("Date", false);
			ExportFieldMappings.Add("Code", false);
			ExportFieldMappings.Add("Result", false);
			ExportFieldMappings.Add("Description", false);
			ExportFieldMappings.Add("SMTPServer", false);
			ExportFieldMappings.Add("SMTPServerReply", false);
			// Log is the only export key added with a string value instead of a boolean.
			ExportFieldMappings.Add("Log", "Log");

			// DateTime.Now below is evaluated once, when the class loads, not each time the
			// template is used.
			RecipientFields = new Common.MemFields();
			RecipientFields.Add("ID", 0);
			RecipientFields.Add("Email", "");
			RecipientFields.Add("Name", "");
			RecipientFields.Add("SubscriptionDate", DateTime.Now);
			RecipientFields.Add("ListName", "");
			RecipientFields.Add("SubscriptionStatus", true);
			RecipientFields.Add("StatusCode", 0);
			RecipientFields.Add("SMTPServerReply", "");
			RecipientFields.Add("SMTPServer", "");
			RecipientFields.Add("Comments", "");
			RecipientFields.Add("URL", "");
			RecipientFields.Add("File", "");
			RecipientFields.Add("VerificationDate", "");
			RecipientFields.Add("StatusName", "");
			RecipientFields.Add("StatusDescription", "");
			RecipientFields.Add("Log", "");
			RecipientFields.Add("Title", "");
			RecipientFields.Add("FirstName", "");
			RecipientFields.Add("MiddleName", "");
			RecipientFields.Add("LastName", "");
			RecipientFields.Add("Company", "");
			RecipientFields.Add("Address", "");
			RecipientFields.Add("City", "");
			RecipientFields.Add("State", "");
			RecipientFields.Add("Zip", "");
			RecipientFields.Add("Country", "");
			RecipientFields.Add("Phone", "");
			RecipientFields.Add("Fax", "");
			RecipientFields.Add("JobTitle", "");
			RecipientFields.Add("Department", "");
			RecipientFields.Add("Office", "");
			RecipientFields.Add("Mobile", "");
			RecipientFields.Add("Industry", "");


			TableViewInfo = new Common.TableViewInfo();
			TableViewInfo.Add("Email", true);
			TableViewInfo.Add("Name", false);
			TableViewInfo.Add("SubscriptionStatus", false);
			TableViewInfo.Add("SubscriptionDate", false);
			TableViewInfo.Add("StatusCode", false);
			TableViewInfo.Add("StatusName", true);
			TableViewInfo.Add("StatusDescription", false);
			TableViewInfo.Add("SMTPServer", true);
			TableViewInfo.Add("SMTPServerReply", true);
			TableViewInfo.Add("VerificationDate", true);
			TableViewInfo.Add("Title", false);
			TableViewInfo.Add("FirstName", false);
			TableViewInfo.Add("MiddleName", false);
			TableViewInfo.Add("LastName", false);
			TableViewInfo.Add("Company", false);
			TableViewInfo.Add("Address", false);
			TableViewInfo.Add("City", false);
			TableViewInfo.Add("State", false);
			TableViewInfo.Add("Zip", false);
			TableViewInfo.Add("Country", false);
			TableViewInfo.Add("Phone", false);
			TableViewInfo.Add("Fax", false);
			TableViewInfo.Add("JobTitle", false);
			TableViewInfo.Add("Department", false);
			TableViewInfo.Add("Office", false);
			TableViewInfo.Add("Comments", false);
			TableViewInfo.Add("URL", false);
			TableViewInfo.Add("Mobile", false);
			TableViewInfo.Add("Industry", false);

			ExportTableViewInfo = new Common.TableViewInfo();
			ExportTableViewInfo.Add("Email", true);
			ExportTableViewInfo.Add("Name", false);
			ExportTableViewInfo.Add("SubscriptionStatus", false);
			ExportTableViewInfo.Add("SubscriptionDate", false);
			ExportTableViewInfo.Add("StatusCode", false);
			ExportTableViewInfo.Add("StatusName", true);
			ExportTableViewInfo.Add("StatusDescription", false);
			ExportTableViewInfo.Add("SMTPServer", true);
			ExportTableViewInfo.Add("SMTPServerReply", true);
			ExportTableViewInfo.Add("VerificationDate", true);
			ExportTableViewInfo.Add("Title", false);
			ExportTableViewInfo.Add("FirstName", false);
			ExportTableViewInfo.Add("MiddleName", false);
			ExportTableViewInfo.Add("LastName", false);
			ExportTableViewInfo.Add("Company", false);
			ExportTableViewInfo.Add("Address", false);
			ExportTableViewInfo.Add("City", false);
			ExportTableViewInfo.Add("State", false);
			ExportTableViewInfo.Add("Zip", false);
			ExportTableViewInfo.Add("Country", false);
			ExportTableViewInfo.Add("Phone", false);
			ExportTableViewInfo.Add("Fax", false);
			ExportTableViewInfo.Add("JobTitle", false);
			ExportTableViewInfo.Add("Department", false);
			ExportTableViewInfo.Add("Office", false);
			ExportTableViewInfo.Add("Mobile", false);
			ExportTableViewInfo.Add("Industry", false);

			// ADO binds ? placeholders by position, not by name, so the 30 parameters appended
			// here must stay in the exact order of the column list in CommandText; the names only
			// serve the lookups in Add. Sizes are character lengths for the adChar values.
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Email", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput,250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Name", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("SubscriptionDate", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("ListName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("SubscriptionStatus", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("StatusCode", ADODB.DataTypeEnum.adInteger, ADODB.ParameterDirectionEnum.adParamInput));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("SMTPServerReply", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 10000));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("SMTPServer", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Comments", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput,10000));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("URL", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("File", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));

			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Title", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("FirstName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("MiddleName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("LastName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Company", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Address", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("City", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("State", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Zip", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 15));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Country", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Phone", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Fax", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("JobTitle", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Department", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Office", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Mobile", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 20));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("Industry", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 30));

			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("StatusName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			cmdInsert.Parameters.Append(cmdInsert.CreateParameter("StatusDescription", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50));
			// The 30 placeholders are written in three groups of ten, which makes their count easy
			// to check against the 30 appended parameters.
			cmdInsert.CommandText =
				("INSERT INTO Addresses " +
				"(" +
				"Email, Name, SubscriptionDate, ListName, SubscriptionStatus, StatusCode, SMTPServerReply, SMTPServer, Comments, "+
				"URL, File, Title, FirstName, MiddleName, LastName, Company, Address, City, State, Zip, Country, Phone, Fax, " +
				"JobTitle, Department, Office, Mobile, Industry, StatusName, StatusDescription" +
				") " +
				"VALUES " +
				"(" +
				"?,?,?,?,?,?,?,?,?,?," + "?,?,?,?,?,?,?,?,?,?," + "?,?,?,?,?,?,?,?,?,? " +
				")"
				);

			// The same positional rule applies here: the 28 SET placeholders come first in column
			// order, and ID fills the WHERE placeholder.
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Email", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Name", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("SubscriptionDate", ADODB.DataTypeEnum.adDate, ADODB.ParameterDirectionEnum.adParamInput, 250));
			// ListName is the only update parameter created with an initial value, an empty
			// string.
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("ListName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250, ""));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("SubscriptionStatus", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("StatusCode", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("SMTPServerReply", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 10000));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("SMTPServer", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Comments", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 10000));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("URL", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("File", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 250));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Title", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("FirstName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("MiddleName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("LastName", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Company", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Address", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("City", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("State", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Zip", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Country", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Phone", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Fax", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("JobTitle", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Department", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Office", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 255));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Mobile", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 20));
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("Industry", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 30));
			
			// Appended last because its placeholder is the last one in the statement.
			cmdUpdate.Parameters.Append(cmdUpdate.CreateParameter("ID", ADODB.DataTypeEnum.adBigInt, ADODB.ParameterDirectionEnum.adParamInput, 0));
			cmdUpdate.CommandText =
				("UPDATE Addresses " +
				"SET Email = ?, Name = ?, SubscriptionDate = ?, ListName = ?, SubscriptionStatus = ?, StatusCode = ?, SMTPServerReply = ?,"+
				" SMTPServer = ?, Comments = ?, URL = ?, File = ?, Title = ?, FirstName = ?, MiddleName = ?, LastName = ?, Company = ?,"+
				" Address = ?, City = ?, State = ?, Zip = ?, Country = ?, Phone = ?, Fax = ?, JobTitle = ?, Department = ?, Office = ?, Mobile = ?, Industry = ?"+
				" WHERE ID = ?");
		}



		/// <summary>
		/// Creates a list with default properties
		/// </summary>
		/// <param name="name">List name</param>
		/// <param name="comment">List description</param>
		public List(string name, string comment)
		{
			// The delegates are bound before anything else so the ThreadSafe methods can use them
			// as soon as the object exists.
			handleOnAdd = Add;
			handleOnUpdate = Update;
			Name = name;
			Comments = comment;
            RaiseListChanged();
		}

		/// <summary>
		/// Points both shared commands at Lists.cn. Because the commands are static, a call on any
		/// List instance serves every list, and it must happen before Add or Update runs.
		/// </summary>
		public void Open()
		{
			cmdInsert.ActiveConnection = Lists.cn;
			
			cmdUpdate.ActiveConnection = Lists.cn;
		}

		/// <summary>
		/// Returns false and shows a warning when the name contains a single or double quote, the
		/// characters that end the quoted literals in the SQL built from Name; every other name
		/// passes.
		/// </summary>
		public static bool Validate(string listName)
		{
			if (listName.IndexOfAny(new char[] {'"', '\'' }) >= 0)
			{
				Common.Dialogs.Warning("List name cannot contains ' and \"");
				return false;
			}
			return true;
		}		

		/// <summary>
		/// Opens a new connection on each call. The caller owns it and must close it, as
		/// GetListStatistics does in its finally block.
		/// </summary>
		public ADODB.ConnectionClass GetConnection()
		{
			ADODB.ConnectionClass cn = new ConnectionClass();
			cn.Open(Lists.cnstring, "", "", -1);
			return cn;
		}

		/// <summary>
		/// Returns recordset for current list with order by
		/// </summary>
		/// <returns>AdoDB.Recordset</returns>
		public ADODB.RecordsetClass GetRecordset()
		{
			// Returns null when there is no Parent or no sort setting. The recordset opens on its
			// own new connection, made from the connection string of Lists.cn, and that connection
			// is not closed here.
			if (Parent == null || Parent.orderBy == null) return null;

			ADODB.ConnectionClass cn = new ConnectionClass();
			cn.Open(Lists.cn.ConnectionString, "", "", -1);

			//order by parsing
			string orderBy = "";
			// Blank field names are skipped and the rest are joined with commas; for example, the
			// entries (Email, asc), (blank), (Name, desc) give "Email ASC, Name DESC".
			for (int i = 0; i < Parent.orderBy.Length; ++i)
			{
				if (Parent.orderBy[i].fieldName.Trim() != null && Parent.orderBy[i].fieldName.Trim().Length != 0)
				{
					if (orderBy != null && orderBy.Length != 0) orderBy += ", ";
					orderBy += Parent.orderBy[i].fieldName.Trim() + " " + (Parent.orderBy[i].asc ? "ASC" : "DESC");
				}
			}


			// Parent.Sort decides whether the ORDER BY is used at all. With Sort false, or with no
			// non-blank field, the rows come back without an ORDER BY.
			string sql = Parent.Sort ? "select * from Addresses where ListName= '" + Common.sql.str(Name) + "'" + (orderBy != null && orderBy.Length != 0 ? " ORDER BY " + orderBy : "")
				: "select * from Addresses where ListName= '" + Common.sql.str(Name) + "' ";

			ADODB.RecordsetClass recordset = new ADODB.RecordsetClass();
			// A keyset cursor with optimistic locking lets the caller move in both directions and
			// edit rows.
			recordset.Open(sql, cn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);

			return recordset;
		}


		/// <summary>
		/// Returns the cached table, rewound to its first row, unless the table is missing, Count
		/// is not yet clean or needRefresh is set; in those cases it opens a new table. The
		/// conditions argument is applied only on a rebuild, so a cached table keeps the filter it
		/// was opened with.
		/// </summary>
		public ADODBComponents.AdoDynamicTable GetTable(string conditions)
		{
			if (Parent == null) return null;

			if (table == null || !cleanCount || needRefresh)
			{
				needRefresh = false;
				
				try
				{
					// Errors while closing the old table are swallowed, so a broken table cannot
					// stop the rebuild.
					if (table != null && table.State == (int)ADODB.ObjectStateEnum.adStateOpen) table.Close();
				}
				catch
				{
					
				}

				table = new ADODBComponents.AdoDynamicTable();

				// The extra conditions go in parentheses after the list filter, for the same
				// reason as in GetRecordsCountByCriteria: an OR inside them cannot reach rows of
				// other lists.
				string cond = string.Format("ListName = '{0}'", Common.sql.str(Name));
				if (conditions != null && conditions.Length > 0)
					cond += " and (" + conditions + ")";
				// Sorted by this instance's orderBy field, which is "Email" unless it has been
				// changed.
				table.Open(Lists.cn, "Addresses", "*", cond, orderBy);

			}
			else
				table.MoveFirst();

			return table;
		}

		#region  GetRecordsetForSending

		/// <summary>
		/// Opens on the caller's connection with a dynamic, optimistic cursor and leaves closing it
		/// to the caller; Email is the only ordering offered.
		/// </summary>
		public ADODB.RecordsetClass GetRecordsetForSending(ADODB.Connection cn, bool sortByEmail)
		{
			string sql = string.Format("Select * from Addresses Where ListName='{0}'", Common.sql.str(Name));
			if (sortByEmail)
				sql += " ORDER BY Email";
			ADODB.RecordsetClass tb = new ADODB.RecordsetClass();
			tb.Open(sql, cn, CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockOptimistic, -1);
			return tb;
		}


		/// <summary>
		/// Builds one OR clause per list name and selects rows from every named list at once; an
		/// empty lists collection gives null instead of a query.
		/// </summary>
		public ADODB.RecordsetClass GetRecordsetForSendingMultiple(ADODB.Connection cn, bool sortByEmail, System.Collections.ArrayList lists)
		{
			string names = "";

			foreach (string listName in lists)
				names += string.Format(" ListName = '{0}' OR", Common.sql.str(listName));

		
			if (names.Length == 0)
				return null;
			
			// Each clause ends in the OR separator, so this drops the trailing one. For example,
			// two lists give " ListName = 'A' OR ListName = 'B'".
			names = names.Remove(names.Length - 2, 2);
			
			string sql = string.Format("Select * from Addresses Where {0}", names);
			if (sortByEmail)
				sql += " ORDER BY Email";

			ADODB.RecordsetClass tb = new ADODB.RecordsetClass();
			tb.Open(sql, cn, CursorTypeEnum.adOpenDynamic, ADODB.LockTypeEnum.adLockOptimistic, -1);
		
			return tb;

		}
		#endregion

		/// <summary>
		/// Rebuilds dataTable's columns from the recordset's fields and copies at most 100 rows,
		/// reading through a read-only cursor on the shared Lists.cn. Any error goes to
		/// Common.ExMgr.Alert, and the finally block passes the recordset to Common.Tools.Close,
		/// also after the early return.
		/// </summary>
		public void LoadFirstRecords(bool refresh)
		{
			ADODB.RecordsetClass mRs = new RecordsetClass();
			
			try
			{
				if (Parent == null || Parent.orderBy == null) return;

				//order by parsing
				string orderBy = "";
				for (int i = 0; i < Parent.orderBy.Length; ++i)
				{
					if (Parent.orderBy[i].fieldName.Trim() != null && Parent.orderBy[i].fieldName.Trim().Length != 0)
					{
						if (orderBy != null && orderBy.Length != 0) orderBy += ", ";
						orderBy += Parent.orderBy[i].fieldName.Trim() + " " + (Parent.orderBy[i].asc ? "ASC" : "DESC");
					}
				}

				string sql = Parent.Sort ? "select * from Addresses where ListName= '" + Common.sql.str(Name) + "'" + (orderBy != null && orderBy.Length != 0 ? " ORDER BY " + orderBy : "")
					: "select * from Addresses where ListName= '" + Common.sql.str(Name) + "' ";


				mRs.Open(sql, Lists.cn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockReadOnly, (int)CommandTypeEnum.adCmdText);

				// Columns are cleared as well as rows because the column set is taken from the
				// query every time.
				if (dataTable == null) dataTable = new System.Data.DataTable("Addresses");
				else dataTable.Clear();
				
				dataTable.Columns.Clear();

				for (int i = 0; i < mRs.Fields.Count; ++i)
				{
					// Column types come from ConvertADOTypeToSystem, so each DataRow accepts the
					// raw field values copied below.
					dataTable.Columns.Add(mRs.Fields[i].Name, ADODBComponents.AdoFunctions.ConvertADOTypeToSystem(mRs.Fields[i].Type));
				}

				// A recordset at both EOF and BOF has no rows, and the table then keeps its new
				// columns with no rows.
				if (!mRs.EOF && !mRs.BOF)
				{


					// The loop stops at 100 rows or at the end of the data, whichever comes first;
					// with 30 rows, the EOF check ends it after the 30th row.
					for (int i = 0; i < 100; ++i)
					{
						if (mRs.EOF) break;

						DataRow dataRow = dataTable.NewRow();
					
						for (int j = 0; j < mRs.Fields.Count; ++j)
						{
							dataRow[j] = mRs.Fields[j].Value;
						}

						dataTable.Rows.Add(dataRow);

						mRs.MoveNext();
					}
				}
	
				// Statistics are refreshed only when asked for, because RefreshStatistic runs six
				// count queries.
				if (refresh) RefreshStatistic();
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
			finally
			{
				Common.Tools.Close(mRs);
			}


		}

		public void RefreshStatistic()
		{
			if (Parent == null) return;

			Ok = -1;
			Bad = -1;
			Unverified = -1;
			Unknown = -1;
			
			// The criteria overlap: Bad counts codes 0, 2 and 3, so it also includes the
			// Unverified (0) and Unknown (2) rows. For example, 5 rows at code 0, 2 at code 2 and
			// 1 at code 3 give Bad 8, Unverified 5 and Unknown 2.
			Ok = GetRecordsCountByCriteria("StatusCode=1 or StatusCode=4");
			Bad = GetRecordsCountByCriteria("StatusCode=3 or StatusCode=2 or StatusCode=0");
			Unverified = GetRecordsCountByCriteria("StatusCode=0");
			Unknown = GetRecordsCountByCriteria("StatusCode=2");
			BrokenVerifying = GetRecordsCountByCriteria("StatusCode=7");

			 // An empty criterion counts every row of the list, so Count is refreshed here too,
			 // although cleanCount is left as it is.
			 Count = GetRecordsCountByCriteria("");
		}

		/// <summary>
		/// Returns 0 when there is no Parent. The criterion is wrapped in parentheses after the
		/// list filter; for example, list A with "StatusCode=1 or StatusCode=4" gives "where
		/// (ListName = 'A') and (StatusCode=1 or StatusCode=4)", which keeps the OR from matching
		/// rows of other lists.
		/// </summary>
		public int GetRecordsCountByCriteria(string Criteria)
		{
			if (Parent == null) return 0;

			string query = Criteria != null && Criteria.Length != 0 ? "select count(Email) from Addresses where (ListName = '" + Common.sql.str(Name) +
				"') and (" + Criteria + ")" :
				"select count(Email) from Addresses where (ListName = '" + Common.sql.str(Name) + "')";
			return Common.Data.DBTools.GetCount(Lists.cn, query);
		}

		/// <summary>
		/// Renames the Lists row, then every Addresses row that carries the old name, and only
		/// after that tells Parent. The two updates run as separate statements, and this method
		/// does not assign the Name field itself.
		/// </summary>
		public void Rename(string newName, string newDesc)
		{
			string oldName = Name;
			string query = string.Format("Update Lists Set Name = '{0}', Comments = '{1}' Where Name = '{2}'",
				Common.sql.str(newName), Common.sql.str(newDesc), Common.sql.str(oldName));
			Common.Data.DBTools.Execute(Lists.cn, query);

			query = string.Format("Update Addresses Set ListName = '{0}' Where ListName = '{1}'",
				Common.sql.str(newName), Common.sql.str(oldName));
			Common.Data.DBTools.Execute(Lists.cn, query);
			
			Parent.RenameList(oldName, newName, newDesc);
            RaiseListChanged();
		}

		/// <summary>
		/// Returns the cached Count once cleanCount is set and otherwise counts the list's rows.
		/// After a failure it raises an alert, leaves cleanCount false and returns the previous
		/// Count, so the next call queries again.
		/// </summary>
		public int GetCleanCount()
		{
			if (cleanCount) return Count;

			try
			{
				string query = string.Format("Select Count(Email) From Addresses Where ListName = '{0}'", Common.sql.str(Name));
				Count = Common.Data.DBTools.GetCount(Lists.cn, query);
				cleanCount = true;
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);

			}
			return Count;
		}

		/// <summary>
		/// Copies each column of the matching Addresses row into the recipient field of the same
		/// name and skips columns that have no such field. When no row matches, or on an error, the
		/// result is a new Recipient with its default values, never null.
		/// </summary>
		public static Recipient GetRecipientByID(int ID)
		{
			Recipient recipient = new Recipient();
			try
			{
				string query = string.Format("SELECT * FROM Addresses WHERE ID={0}", ID.ToString());

				ADODB.Recordset dr = Common.Data.DBTools.GetRecordset(Lists.cn, query);
				if (!dr.EOF && !dr.BOF)
				{
					for (int i = 0; i < dr.Fields.Count; ++i)
					{
						string name = dr.Fields[i].Name;
						if (recipient.Fields[name] != null)
							recipient.Fields[name].Value = dr.Fields[i].Value;
					}
				}

				Common.Tools.Close(dr);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}

			return recipient;
		}

		public void Close()
		{

		}

		/// <summary>
		/// Inserts the recipient into this list with the shared command. SubscriptionDate is always
		/// the current time, and ListName is always this list, which is also written back onto the
		/// recipient. Count and needRefresh change only when Execute succeeds, while Changed is
		/// raised in every case.
		/// </summary>
		public void Add(Recipient recipient)
		{
			try
			{
				recipient.ListName = Name;
				cmdInsert.Parameters["Email"].Value = recipient.Email;
				cmdInsert.Parameters["Name"].Value = recipient.Name;
				cmdInsert.Parameters["SubscriptionDate"].Value = DateTime.Now;
				cmdInsert.Parameters["ListName"].Value = Name;
				cmdInsert.Parameters["SubscriptionStatus"].Value = recipient.SubscriptionStatus;
				cmdInsert.Parameters["StatusCode"].Value = recipient.StatusCode;
				cmdInsert.Parameters["SMTPServerReply"].Value = recipient.SMTPServerReply;
				cmdInsert.Parameters["SMTPServer"].Value = recipient.SMTPServer;
				cmdInsert.Parameters["Comments"].Value = recipient.Comments;
				cmdInsert.Parameters["URL"].Value = recipient.URL;
				cmdInsert.Parameters["File"].Value = recipient.File;
				cmdInsert.Parameters["Title"].Value = recipient.Fields["Title"].Value;
				cmdInsert.Parameters["FirstName"].Value = recipient.Fields["FirstName"].Value;
				cmdInsert.Parameters["MiddleName"].Value = recipient.Fields["MiddleName"].Value;
				cmdInsert.Parameters["LastName"].Value = recipient.Fields["LastName"].Value;
				cmdInsert.Parameters["Company"].Value = recipient.Fields["Company"].Value;
				cmdInsert.Parameters["Address"].Value = recipient.Fields["Address"].Value;
				cmdInsert.Parameters["City"].Value = recipient.Fields["City"].Value;
				cmdInsert.Parameters["State"].Value = recipient.Fields["State"].Value;
				cmdInsert.Parameters["Zip"].Value = recipient.Fields["Zip"].Value;
				cmdInsert.Parameters["Country"].Value = recipient.Fields["Country"].Value;
				cmdInsert.Parameters["Phone"].Value = recipient.Fields["Phone"].Value;
				cmdInsert.Parameters["Fax"].Value = recipient.Fields["Fax"].Value;
				cmdInsert.Parameters["JobTitle"].Value = recipient.Fields["JobTitle"].Value;
				cmdInsert.Parameters["Department"].Value = recipient.Fields["Department"].Value;
				cmdInsert.Parameters["Office"].Value = recipient.Fields["Office"].Value;
				cmdInsert.Parameters["Mobile"].Value = recipient.Fields["Mobile"].Value;
				cmdInsert.Parameters["Industry"].Value = recipient.Fields["Industry"].Value;

				cmdInsert.Parameters["StatusName"].Value = recipient.Fields["StatusName"].Value;
				cmdInsert.Parameters["StatusDescription"].Value = recipient.Fields["StatusDescription"].Value;

				object recordsAffected;
				// Missing.Value fills the optional Parameters argument of the COM Execute call, so
				// the values already set on the command are used.
				object parameters = System.Reflection.Missing.Value;

				// adExecuteNoRecords tells ADO not to build a recordset for the insert.
				cmdInsert.Execute(out recordsAffected, ref parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);

				Count++;
				needRefresh = true;
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
            RaiseListChanged();
		}

        /// <summary>
        /// Writes every column of the row whose ID matches recipient.ID, ListName included, which
        /// is how Move transfers a row. Values are set by parameter name, so the order of these
        /// assignments does not matter, and StatusName and StatusDescription are not updated.
        /// Errors raise an alert, and Changed is raised in every case.
        /// </summary>
        public void Update(Recipient recipient)
		{
			try
			{
				cmdUpdate.Parameters["ID"].Value = recipient.ID;
				cmdUpdate.Parameters["Name"].Value = recipient.Name;
				cmdUpdate.Parameters["Email"].Value = recipient.Email;
				cmdUpdate.Parameters["ListName"].Value = recipient.ListName;
				cmdUpdate.Parameters["SubscriptionDate"].Value = recipient.Fields["SubscriptionDate"].Value;
				cmdUpdate.Parameters["SubscriptionStatus"].Value = recipient.SubscriptionStatus;
				cmdUpdate.Parameters["StatusCode"].Value = recipient.StatusCode;
				cmdUpdate.Parameters["SMTPServerReply"].Value = recipient.SMTPServerReply;
				cmdUpdate.Parameters["SMTPServer"].Value = recipient.SMTPServer;
				cmdUpdate.Parameters["Comments"].Value = recipient.Comments;
				cmdUpdate.Parameters["URL"].Value = recipient.URL;
				cmdUpdate.Parameters["File"].Value = recipient.File;
				cmdUpdate.Parameters["Title"].Value = recipient.Fields["Title"].Value;
				cmdUpdate.Parameters["FirstName"].Value = recipient.Fields["FirstName"].Value;
				cmdUpdate.Parameters["MiddleName"].Value = recipient.Fields["MiddleName"].Value;
				cmdUpdate.Parameters["LastName"].Value = recipient.Fields["LastName"].Value;
				cmdUpdate.Parameters["Company"].Value = recipient.Fields["Company"].Value;
				cmdUpdate.Parameters["Office"].Value = recipient.Fields["Office"].Value;
				cmdUpdate.Parameters["Department"].Value = recipient.Fields["Department"].Value;
				cmdUpdate.Parameters["JobTitle"].Value = recipient.Fields["JobTitle"].Value;
				cmdUpdate.Parameters["Country"].Value = recipient.Fields["Country"].Value;
				cmdUpdate.Parameters["State"].Value = recipient.Fields["State"].Value;
				cmdUpdate.Parameters["Zip"].Value = recipient.Fields["Zip"].Value;
				cmdUpdate.Parameters["City"].Value = recipient.Fields["City"].Value;
				cmdUpdate.Parameters["Address"].Value = recipient.Fields["Address"].Value;
				cmdUpdate.Parameters["Phone"].Value = recipient.Fields["Phone"].Value;
				cmdUpdate.Parameters["Fax"].Value = recipient.Fields["Fax"].Value;
				cmdUpdate.Parameters["Mobile"].Value = recipient.Fields["Mobile"].Value;
				cmdUpdate.Parameters["Industry"].Value = recipient.Fields["Industry"].Value;

				object recordsAffected;
				object parameters = System.Reflection.Missing.Value;

				cmdUpdate.Execute(out recordsAffected, ref parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
            RaiseListChanged();
		
		}

		/// <summary>
		/// Runs Add on the main form's thread through Control.Invoke, which blocks the calling
		/// thread until Add returns, so calls from worker threads reach the shared cmdInsert one at
		/// a time on that thread. Add handles its own insert errors, so this catch sees failures of
		/// Invoke or of Changed handlers.
		/// </summary>
		public void ThreadSafeAdd(Recipient recipient)
		{
			try
			{
				Common.StaticCommon.MainForm.Invoke(handleOnAdd, recipient);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}

		/// <summary>
		/// Works like ThreadSafeAdd, but for Update and the shared cmdUpdate.
		/// </summary>
		public void ThreadSafeUpdate(Recipient recipient)
		{
			try
			{
				Common.StaticCommon.MainForm.Invoke(handleOnUpdate, recipient);
			}
			catch (Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}

		/// <summary>
		/// Changes the recipient's ListName and saves it through Update, then adjusts both cached
		/// counts and marks both tables for a rebuild. Update raises an alert on its own errors and
		/// returns normally, so the counts change whatever the outcome.
		/// </summary>
		public void Move(Recipient recipient, List DestinationList)
		{
			recipient.ListName = DestinationList.Name;
			needRefresh = true;
			DestinationList.needRefresh = true;
			 Update(recipient);
			 Count--;
			 DestinationList.Count++;
		}

		/// <summary>
		/// Removing here means moving the row to the shared Recycle list, so the row stays in
		/// Addresses.
		/// </summary>
		public void RemoveToRecycle(Recipient recipient)
		{
			Move(recipient, ListsManager.Lists.Recycle);
		}

		/// <summary>
		/// Deletes the row by ID and decrements Count. Unlike Add and Clear, it neither sets
		/// needRefresh nor raises Changed, so a cached GetTable result still holds the row until
		/// something else forces a rebuild.
		/// </summary>
		public void Remove(Recipient recipient)
		{
			string query = "DELETE FROM Addresses WHERE ID=" + recipient.ID;
			Common.Data.DBTools.Execute(Lists.cn, query);
			Count--;
		}

        /// <summary>
        /// For any list other than Recycle, moves every row to Recycle by rewriting ListName and
        /// adds this list's cached Count to Recycle's; for example, Count 12 raises Recycle.Count
        /// by 12 before Count becomes 0. Clearing Recycle itself deletes its rows for good. Both
        /// branches end with needRefresh set and Changed raised.
        /// </summary>
        public void Clear()
        {
            object recordsAffected;

            // The Recycle list is recognised by its literal name "Recycle", the same literal the
            // UPDATE below writes into ListName.
            if (Name != "Recycle")
            {
                string
                    query = "UPDATE Addresses SET ListName = 'Recycle' WHERE ListName='" + Common.sql.str(Name) + "'";
                Lists.cn.Execute(query, out recordsAffected, (int)CommandTypeEnum.adCmdText);
                // Uses this list's cached Count rather than a fresh query, so Recycle's count is
                // only as exact as this one.
                Parent.Recycle.Count += this.Count;
                Parent.Recycle.needRefresh = true;
                Count = 0;
            }
            else
            {
                string query = "DELETE FROM Addresses WHERE ListName='" + Common.sql.str(Name) + "'";
                Lists.cn.Execute(query, out recordsAffected, (int)CommandTypeEnum.adCmdText);
                Count = 0;
            }
            needRefresh = true;

            RaiseListChanged();
        }

		/// <summary>
		/// Matches the signatures of Add and Update, which lets the constructor bind them for
		/// Control.Invoke.
		/// </summary>
		private delegate void DelegateOnSave(Recipient recipient);

        #region ListChanged
        /// <summary>
        /// Raised with no arguments after Add, Update, Rename and Clear, and at the end of the
        /// constructor.
        /// </summary>
        public event Lists.SomethingChanged Changed;
        /// <summary>
        /// Checks for subscribers first, because invoking an event that has no handlers throws
        /// NullReferenceException.
        /// </summary>
        public void RaiseListChanged()
        {
            if (Changed != null) Changed();
        }

        /// <summary>
        /// Treats two lists as equal when their clean counts match and their Email values match
        /// pair by pair, in the order the two queries return them without an ORDER BY, with both
        /// reaching the end together. For example, two 3-row lists that differ at the second email
        /// stop the walk there, and since neither recordset is at EOF the result is false.
        /// </summary>
        public static bool CompareLists(List L1, List L2)
        {
            bool result = false;
            ADODB.RecordsetClass dRs = new RecordsetClass();
            ADODB.RecordsetClass tRs = new RecordsetClass();
            string sql;

            sql = "SELECT * FROM Addresses WHERE ListName='" + Common.sql.str(L1.Name) + "'";
            string dSql = "SELECT * FROM Addresses WHERE ListName='" + Common.sql.str(L2.Name) + "'";

            dRs.Open(sql, Lists.cn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
            tRs.Open(dSql, Lists.cn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
            // When the counts differ, the walk is skipped and the result stays false without any
            // row being read.
            if (L1.GetCleanCount() == L2.GetCleanCount())
            {
                // ADO raises an error on MoveFirst over an empty recordset, so two empty lists
                // skip it and compare equal.
                if (!dRs.EOF) dRs.MoveFirst();
                if (!tRs.EOF) tRs.MoveFirst();
                while (!dRs.EOF && !tRs.EOF)
                {
                    sql = (string)dRs.Fields["Email"].Value;
                    dSql = (string)tRs.Fields["Email"].Value;
                    if (sql != dSql) break;
                    dRs.MoveNext();
                    tRs.MoveNext();
                }
                if (dRs.EOF && tRs.EOF)
                {
                    result = true;
                }
            }

            dRs.Close();
            tRs.Close();

            return result;
        }

        /// <summary>
        /// Fills statescnt with one count per StatusCode through a GROUP BY; the array is sized to
        /// StaticLists.SendingResults.Count and zeroed first. A NULL StatusCode is counted under
        /// code 0, and codes at or beyond the array length are dropped; for example, groups code
        /// 1:4, code 3:2 and NULL:5 give statescnt[0]=5, [1]=4 and [3]=2. Errors go to
        /// Common.ExMgr.Error.
        /// </summary>
        public void GetListStatistics()
        {
            statescnt = new int[StaticLists.SendingResults.Count];
            ADODB.ConnectionClass cn = null;
            ADODB.RecordsetClass rs = new RecordsetClass();
            try
            {
                // The statistics query runs on a fresh connection, not the shared one, closed
                // with its recordset at the end.
                cn = GetConnection();
                string sql;

                sql = "Select StatusCode, Count(*) as CNT from Addresses where (ListName= '" + Common.sql.str(Name) + "') Group by StatusCode";
                rs.Open(sql, cn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
                for (int i = 0; i < statescnt.Length; i++) statescnt[i] = 0;
                while (!rs.EOF)
                {
                    int code = 0;
                    if (rs.Fields["StatusCode"].Value != DBNull.Value)
                        code = Convert.ToInt32(rs.Fields["StatusCode"].Value);
                    int count = Convert.ToInt32(rs.Fields["CNT"].Value);
                    // Uses += rather than = because the NULL group and the code 0 group both land
                    // in slot 0.
                    if (code < statescnt.Length)	statescnt[code] += count;
                    rs.MoveNext();
                }
            }
            catch (Exception ex)
            {
                Common.ExMgr.Error(ex);
            }
            finally
            {
                Common.Tools.Close(rs);
                Common.Tools.Close(cn);
            }
        }

        /// <summary>
        /// Looks for the email in this list only. It returns false with status false when the email
        /// is absent, and otherwise returns true with status taken from the first matching row's
        /// SubscriptionStatus, so further rows with the same email are not checked.
        /// </summary>
        public bool IsEmailExists(string email, out bool status)
        {
            status = false;
            string sql = string.Format("select SubscriptionStatus from Addresses where Email = '{0}' and ListName = '{1}'", Common.sql.str(email), Common.sql.str(Name));

            DataTable dt = Common.Data.DBTools.GetDataTable(Lists.cn, sql);
            if (dt.Rows.Count == 0)
                return false;

            status = Convert.ToBoolean(dt.Rows[0][0]);
            return true;
        }
        #endregion
    }
}
