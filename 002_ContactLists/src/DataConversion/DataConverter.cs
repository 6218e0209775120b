using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace DataConversion
{
	/// <summary>
	/// Moves rows between data sources and ADO recordsets. ImportRecordset reads from a database source (an Access file or
	/// a connection string); ExportRecordset writes a recordset's rows into the table of Destination, ExportToExcel into
	/// the file of Destination as tab separated text, which Excel opens. The exports raise InitProgress, Progress for
	/// each row, ProgressCompleted when all rows are written, and Error instead when one fails; Close or
	/// CancelConvertion, from any thread or from a Progress handler, stops them after the current row.
	/// </summary>
	public class DataConverter
	{
		public const string AccessTemplate = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";

		public DataSource Destination;
		public event ErrorHandler Error;
		public event InitProgressHandler InitProgress;
		public event ProgressEventHandler Progress;
		public event ProgressCompletedHandler ProgressCompleted;

		private volatile bool cancel;

		public ADODB.Recordset ImportRecordset(DataSource source)
		{
			return ImportRecordset(source, "SELECT * FROM [" + source.TableName + "]");
		}

		/// <summary>
		/// The rows of the query, read whole: the recordset keeps them without its connection, which is closed.
		/// </summary>
		public ADODB.Recordset ImportRecordset(DataSource source, string commandText)
		{
			ADODB.ConnectionClass cn = Connect(source);
			try
			{
				ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
				rs.Open(commandText, cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockReadOnly, (int)ADODB.CommandTypeEnum.adCmdText);
				rs.ActiveConnection = null;
				return rs;
			}
			finally
			{
				cn.Close();
			}
		}

		/// <summary>
		/// Inserts every row into Destination.TableName: the columns that ColumnsMapping names (a contact's field to the
		/// table's column; an empty column is left out), or, with no mapping, every column under its own name.
		/// </summary>
		public void ExportRecordset(ADODB.Recordset rs)
		{
			cancel = false;
			ADODB.ConnectionClass cn = null;
			try
			{
				cn = Connect(Destination);
				List<string> fields = new List<string>(), columns = new List<string>();
				if (Destination.ColumnsMapping.Count == 0)
				{
					foreach (ADODB.Field field in rs.Fields)
					{
						fields.Add(field.Name);
						columns.Add(field.Name);
					}
				}
				foreach (DictionaryEntry mapping in Destination.ColumnsMapping)
				{
					if (Convert.ToString(mapping.Value).Length == 0) continue;
					fields.Add((string)mapping.Key);
					columns.Add((string)mapping.Value);
				}
				ADODB.CommandClass command = new ADODB.CommandClass();
				command.ActiveConnection = cn;
				string marks = "?";
				for (int i = 1; i < columns.Count; i++) marks += ", ?";
				command.CommandText = string.Format("INSERT INTO [{0}] ([{1}]) VALUES ({2})", Destination.TableName,
					string.Join("], [", columns), marks);

				if (InitProgress != null) InitProgress(this, new InitProgressEventArgs(0, rs.RecordCount));
				for (; !rs.EOF && !cancel; rs.MoveNext())
				{
					object affected;
					object[] row = new object[fields.Count];
					for (int i = 0; i < fields.Count; i++) row[i] = rs.Fields[fields[i]].Value;
					object values = row;
					command.Execute(out affected, ref values, (int)ADODB.CommandTypeEnum.adCmdText);
					if (Progress != null) Progress(this, new ProgressEventArgs(1));
				}
				if (!cancel && ProgressCompleted != null) ProgressCompleted(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				if (Error != null) Error(this, new ErrorArgs(e.Message));
			}
			finally
			{
				if (cn != null) cn.Close();
			}
		}

		/// <summary>
		/// Writes the field names and then every row into the file Destination.Name, tab separated.
		/// </summary>
		public void ExportToExcel(ADODB.Recordset rs)
		{
			cancel = false;
			try
			{
				using (StreamWriter writer = new StreamWriter(Destination.Name, false))
				{
					List<string> values = new List<string>();
					foreach (ADODB.Field field in rs.Fields) values.Add(field.Name);
					writer.WriteLine(string.Join("\t", values));
					if (InitProgress != null) InitProgress(this, new InitProgressEventArgs(0, rs.RecordCount));
					for (; !rs.EOF && !cancel; rs.MoveNext())
					{
						values.Clear();
						foreach (ADODB.Field field in rs.Fields) values.Add(Convert.ToString(field.Value).Replace('\t', ' ').Replace("\r", "").Replace('\n', ' '));
						writer.WriteLine(string.Join("\t", values));
						if (Progress != null) Progress(this, new ProgressEventArgs(1));
					}
				}
				if (!cancel && ProgressCompleted != null) ProgressCompleted(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				if (Error != null) Error(this, new ErrorArgs(e.Message));
			}
		}

		public void CancelConvertion()
		{
			cancel = true;
		}

		public void Close()
		{
			cancel = true;
		}

		/// <summary>
		/// An open connection to the source's database: its connection string, or for an Access file without one, the
		/// file's.
		/// </summary>
		private static ADODB.ConnectionClass Connect(DataSource source)
		{
			ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
			string cnstring = source.ConnectionString;
			if (string.IsNullOrEmpty(cnstring))
			{
				cnstring = string.Format(AccessTemplate, source.Name);
			}
			cn.Open(cnstring, "", "", -1);
			return cn;
		}
	}
}
