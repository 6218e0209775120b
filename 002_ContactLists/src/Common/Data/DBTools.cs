using System;
using System.Data;
using ADODB;
using ADODBComponents;

namespace Common.Data
{
	/// <summary>
	/// One-line database work on an open connection: run a statement, count, read rows.
	/// </summary>
	public class DBTools
	{
		public static void Execute(Connection cn, string sql)
		{
			object recordsAffected;
			cn.Execute(sql, out recordsAffected, (int)ExecuteOptionEnum.adExecuteNoRecords);
		}

		/// <summary>
		/// Runs a statement whose ? marks take the values in order; the number of rows it changed.
		/// </summary>
		public static int Execute(Connection cn, string sql, params object[] values)
		{
			Command command = new CommandClass();
			command.ActiveConnection = cn;
			command.CommandText = sql;
			object recordsAffected, parameters = values;
			command.Execute(out recordsAffected, ref parameters, (int)ExecuteOptionEnum.adExecuteNoRecords);
			return Convert.ToInt32(recordsAffected);
		}

		/// <summary>
		/// The first value of the first row, for a "SELECT Count(...) ..." query.
		/// </summary>
		public static int GetCount(Connection cn, string sql)
		{
			Recordset rs = GetRecordset(cn, sql);
			int count = Convert.ToInt32(rs.Fields[0].Value);
			rs.Close();
			return count;
		}

		public static DataTable GetDataTable(Connection cn, string sql)
		{
			Recordset rs = GetRecordset(cn, sql);
			DataTable table = new DataTable();
			for (int i = 0; i < rs.Fields.Count; i++)
			{
				table.Columns.Add(rs.Fields[i].Name, AdoFunctions.ConvertADOTypeToSystem(rs.Fields[i].Type));
			}
			for (; !rs.EOF; rs.MoveNext())
			{
				DataRow row = table.NewRow();
				for (int i = 0; i < rs.Fields.Count; i++)
				{
					row[i] = rs.Fields[i].Value;
				}
				table.Rows.Add(row);
			}
			rs.Close();
			return table;
		}

		public static Recordset GetRecordset(Connection cn, string sql)
		{
			Recordset rs = new RecordsetClass();
			rs.Open(sql, cn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockReadOnly, (int)CommandTypeEnum.adCmdText);
			return rs;
		}
	}
}
