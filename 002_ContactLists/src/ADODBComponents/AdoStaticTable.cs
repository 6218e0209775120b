using System;
using System.Reflection;
using ADODB;

namespace ADODBComponents
{
	/// <summary>
	/// A whole table open for reading and writing, whose rows are reached by index (Move), by ID (SeekID) or by Find.
	/// </summary>
	public class AdoStaticTable : RecordsetClass
	{
		protected Connection cn;
		protected object prms;
		protected object ra;

		public AdoStaticTable(Connection cn)
		{
			this.cn = cn;
		}

		public void Open(string tableName)
		{
			Open(tableName, cn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
		}

		/// <summary>
		/// Moves to the row at this index, counted from the first row.
		/// </summary>
		public new void Move(int index, object Start = null)
		{
			MoveFirst();
			base.Move(index);
		}

		public void SeekID(int id)
		{
			Move(0);
			Find("ID = " + id, 0, SearchDirectionEnum.adSearchForward, Missing.Value);
		}
	}
}
