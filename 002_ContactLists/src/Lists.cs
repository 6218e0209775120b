using System;
using System.Collections;
using ADODB;

namespace ContactLists
{
	/// <summary>
	/// The contact lists of the open contacts database (table Lists), Recycle among them. The
	/// connection is static, so every list and wizard works on the one database that is open.
	/// </summary>
	public class Lists
	{
		public delegate void SomethingChanged();

		public static ADODB.ConnectionClass cn;
		public static string cnstring;
		public static string dbfilename;

		public event SomethingChanged Changed;
		public ContactListsBox ContactListsBox;
		public ContactsDatabases ContactsDatabases;
		public ContactsDatabases.IsUsed isUsed;
		public ContactsDatabases.IsUsed isUsedByOptIn;
		/// <summary>
		/// Empty: GetRecordset and LoadFirstRecords read the rows in the database's order.
		/// </summary>
		public OrderByField[] orderBy = new OrderByField[0];
		public bool Sort;
		public List Recycle;

		private readonly ArrayList lists = new ArrayList();

		/// <summary>
		/// Brings a database to what this version needs: the Recycle list, which every list
		/// empties into, must be there.
		/// </summary>
		public static void UpgradeDatabase(ADODB.Connection cn)
		{
			if (Common.Data.DBTools.GetCount(cn, "SELECT Count(*) FROM Lists WHERE Name = 'Recycle'") == 0)
				Common.Data.DBTools.Execute(cn, "INSERT INTO Lists (Name, Comments) VALUES ('Recycle', '')");
		}

		public int Count
		{
			get { return lists.Count; }
		}

		public List this[int index]
		{
			get { return (List) lists[index]; }
		}

		/// <summary>
		/// The list of that name in any case, as the database compares them; null when there is none.
		/// </summary>
		public List this[string name]
		{
			get
			{
				foreach (List list in lists)
					if (string.Equals(list.Name, name, StringComparison.OrdinalIgnoreCase)) return list;
				return null;
			}
		}

		/// <summary>
		/// Connects to the database and reads its lists with their counts.
		/// </summary>
		public void Open(ContactsDatabase database)
		{
			if (database.Status != DatabaseStatusEnum.ConnectionOpenedSucessfucly && !database.Open()) return;
			cn = database.cn;
			cnstring = database.cnstring;
			dbfilename = database.FileName;
			ContactsDatabases = database.parent;

			lists.Clear();
			Recordset rs = Common.Data.DBTools.GetRecordset(cn, "SELECT Name, Comments FROM Lists");
			for (; !rs.EOF; rs.MoveNext())
			{
				Load(new List(Convert.ToString(rs.Fields["Name"].Value), Convert.ToString(rs.Fields["Comments"].Value)));
			}
			Common.Tools.Close(rs);
			Recycle = this["Recycle"];
		}

		/// <summary>
		/// Closes the connection, so that the database file may be compacted, copied or replaced.
		/// </summary>
		public void Close()
		{
			foreach (List list in lists) list.Close();
			lists.Clear();
			Common.Tools.Close(cn);
		}

		public void Add(List list)
		{
			Add(list, true);
		}

		/// <summary>
		/// Stores a new list; raiseChanged false leaves telling the change to the caller.
		/// </summary>
		public void Add(List list, bool raiseChanged)
		{
			Common.Data.DBTools.Execute(cn, "INSERT INTO Lists (Name, Comments) VALUES (?, ?)", list.Name, list.Comments);
			Load(list);
			if (raiseChanged) RaiseChanged();
		}

		/// <summary>
		/// Deletes the list and its contacts.
		/// </summary>
		public void Remove(string name)
		{
			Common.Data.DBTools.Execute(cn, "DELETE FROM Addresses WHERE ListName = ?", name);
			Common.Data.DBTools.Execute(cn, "DELETE FROM Lists WHERE Name = ?", name);
			lists.Remove(this[name]);
			RaiseChanged();
		}

		/// <summary>
		/// List.Rename has changed the database; this renames the list held here.
		/// </summary>
		public void RenameList(string oldName, string newName, string newDescription)
		{
			List list = this[oldName];
			list.Name = newName;
			list.Comments = newDescription;
			RaiseChanged();
		}

		public string[] GetListNames()
		{
			ArrayList names = new ArrayList();
			foreach (List list in lists)
				if (list != Recycle) names.Add(list.Name);
			return (string[]) names.ToArray(typeof(string));
		}

		public string[] GetListNamesWithRecycle()
		{
			ArrayList names = new ArrayList();
			foreach (List list in lists) names.Add(list.Name);
			return (string[]) names.ToArray(typeof(string));
		}

		private void Load(List list)
		{
			list.Parent = this;
			list.Open();
			list.GetCleanCount();
			lists.Add(list);
		}

		private void RaiseChanged()
		{
			if (Changed != null) Changed();
		}
	}
}
