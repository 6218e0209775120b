using System;
using ADODB;

namespace ADODBComponents
{
	/// <summary>
	/// The rows of a table that meet a condition, in an order: an ADODB.Recordset built from its parts.
	/// </summary>
	public class AdoDynamicTable : RecordsetClass
	{
		public void Open(Connection cn, string table, string fields, string condition, string orderBy)
		{
			string sql = "SELECT " + fields + " FROM " + table;
			if (!string.IsNullOrEmpty(condition)) sql += " WHERE " + condition;
			if (!string.IsNullOrEmpty(orderBy)) sql += " ORDER BY " + orderBy;
			Open(sql, cn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
		}

		public int Count
		{
			get { return RecordCount; }
		}
	}
}
