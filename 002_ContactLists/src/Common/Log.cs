using System;
using System.Data;
using ADODB;

namespace Common
{
	/// <summary>
	/// The program's log: a table (Date, Source, Action, Text) of the log database, one row per entry.
	/// </summary>
	public class Log
	{
		Connection cn;
		string tableName;

		public Log(Connection cn, string tableName)
		{
			this.cn = cn;
			this.tableName = tableName;
		}

		/// <summary>
		/// Adds an entry; any thread may call it, since the connection runs one command at a time. ExMgr writes every
		/// alert and error here, so a failure to write is dropped rather than reported through ExMgr again.
		/// </summary>
		public void ThreadSafeAdd(string source, string action, string text)
		{
			try
			{
				Data.DBTools.Execute(cn, string.Format("INSERT INTO [{0}] ([Date], Source, Action, Text) VALUES (?, ?, ?, ?)", tableName), DateTime.Now, source, action, text);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes the entries older than the age given (TimeSpan.Zero: all).
		/// </summary>
		public void Clear(TimeSpan age)
		{
			try
			{
				Data.DBTools.Execute(cn, string.Format("DELETE FROM [{0}] WHERE [Date] < ?", tableName), DateTime.Now - age);
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}

		/// <summary>
		/// All entries, the newest first.
		/// </summary>
		public DataTable GetTable()
		{
			return Data.DBTools.GetDataTable(cn, string.Format("SELECT * FROM [{0}] ORDER BY [Date] DESC", tableName));
		}
	}
}
