// Stands in for ADO's Connection coclass (COM): a Jet connection string's Data Source names an SQLite file, opened with Mono.Data.Sqlite;
// an ODBC (MSDASQL) connection string to MySQL goes to a MySQL or MariaDB server through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ADODB
{
	public class ConnectionClass : Connection
	{
		DbConnection cn;
		internal bool MySql;

		public virtual string ConnectionString { get; set; }
		public virtual int State { get { return cn == null ? 0 : (int)ObjectStateEnum.adStateOpen; } }

		public virtual void Open(string ConnectionString, string UserID, string Password, int Options)
		{
			this.ConnectionString = ConnectionString;
			MySql = Regex.IsMatch(ConnectionString, @"Provider\s*=\s*MSDASQL|Driver\s*=\s*\{?MySQL", RegexOptions.IgnoreCase);
			// Like Jet, a missing database file is an error rather than a new empty database.
			DbConnection connection = MySql ? (DbConnection)new MySqlConnector.MySqlConnection(MySqlString(ConnectionString))
				: new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FileOf(ConnectionString), FailIfMissing = true }.ConnectionString);
			connection.Open();
			cn = connection;
		}

		public virtual Recordset Execute(string CommandText, out object RecordsAffected, int Options)
		{
			RecordsAffected = 0;
			if (Regex.IsMatch(CommandText, @"^\s*SELECT\b", RegexOptions.IgnoreCase))
			{
				RecordsetClass rs = new RecordsetClass();
				rs.Open(CommandText, this, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockReadOnly, Options);
				return rs;
			}
			RecordsAffected = Run(CommandText, null);
			return null;
		}

		public virtual void Close()
		{
			if (cn != null) cn.Close();
			cn = null;
		}

		/// <summary>
		/// The database's tables as ADO's adSchemaTables lists them (TABLE_NAME, TABLE_TYPE), from SQLite's catalogue.
		/// </summary>
		public virtual Recordset OpenSchema(SchemaEnum Schema, object Restrictions, object SchemaID)
		{
			RecordsetClass rs = new RecordsetClass();
			rs.Open(MySql ? "SELECT table_name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM information_schema.tables WHERE table_schema = DATABASE()"
				: "SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'", this, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockReadOnly, -1);
			return rs;
		}

		/// <summary>
		/// The MySqlConnector form of an ODBC connection string: its Server, Port, Database, Uid and Pwd.
		/// </summary>
		static string MySqlString(string odbc)
		{
			MySqlConnector.MySqlConnectionStringBuilder builder = new MySqlConnector.MySqlConnectionStringBuilder();
			foreach (string part in odbc.Split(';'))
			{
				string[] pair = part.Split(new char[] { '=' }, 2);
				if (pair.Length < 2) continue;
				string key = pair[0].Trim().ToUpperInvariant(), value = pair[1].Trim();
				if (key == "SERVER") builder.Server = value;
				else if (key == "PORT") builder.Port = uint.Parse(value);
				else if (key == "DATABASE") builder.Database = value;
				else if (key == "UID" || key == "USER") builder.UserID = value;
				else if (key == "PWD" || key == "PASSWORD") builder.Password = value;
			}
			return builder.ConnectionString;
		}

		/// <summary>
		/// The file a connection string's "Data Source" names, with the Windows separators of the code turned into this
		/// system's (SQLite opens the file itself, out of MONO_IOMAP's reach).
		/// </summary>
		internal static string FileOf(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split(new char[] { '=' }, 2);
				if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
					return pair[1].Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
			throw new ArgumentException("No Data Source in the connection string: " + connectionString);
		}

		/// <summary>
		/// Jet SQL in SQLite's words: a "double-quoted" text is a string in Jet, and SELECT TOP n is SELECT ... LIMIT n.
		/// [Brackets], True/False, Count(*) and the rest read the same in both; MySQL quotes [names] as `names`.
		/// </summary>
		internal static string Translate(string sql, bool mySql = false)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < sql.Length; i++)
			{
				char quote = sql[i];
				if (quote != '\'' && quote != '"')
				{
					result.Append(mySql && (quote == '[' || quote == ']') ? '`' : quote);
					continue;
				}
				int end = sql.IndexOf(quote, i + 1);
				while (end >= 0 && end + 1 < sql.Length && sql[end + 1] == quote) end = sql.IndexOf(quote, end + 2);
				if (end < 0) end = sql.Length;
				string text = sql.Substring(i + 1, end - i - 1).Replace(new string(quote, 2), quote.ToString());
				result.Append('\'').Append(text.Replace("'", "''")).Append('\'');
				i = end;
			}
			Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
			if (top.Success) return "SELECT " + result.ToString(top.Length, result.Length - top.Length) + " LIMIT " + top.Groups[1].Value;
			return result.ToString();
		}

		// One command at a time on a connection: the e-mail engine's threads share the autoresponder's connection.
		internal int Run(string sql, object[] values)
		{
			lock (this)
			{
				using (DbCommand command = Command(sql, values)) return command.ExecuteNonQuery();
			}
		}

		internal long Insert(string sql, object[] values)
		{
			lock (this)
			{
				Run(sql, values);
				using (DbCommand command = Command("SELECT last_insert_rowid()", null)) return (long)command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Runs a query and reads all its rows: their values, the column names and the column types as declared.
		/// </summary>
		internal List<object[]> Read(string sql, object[] values, out string[] names, out string[] types)
		{
			lock (this)
			{
				using (DbCommand command = Command(sql, values))
				using (DbDataReader reader = command.ExecuteReader())
				{
					names = new string[reader.FieldCount];
					types = new string[reader.FieldCount];
					for (int i = 0; i < names.Length; i++)
					{
						names[i] = reader.GetName(i);
						types[i] = reader.GetDataTypeName(i);
					}
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[names.Length];
						for (int i = 0; i < row.Length; i++) row[i] = Value(reader, i, types[i]);
						rows.Add(row);
					}
					return rows;
				}
			}
		}

		DbCommand Command(string sql, object[] values)
		{
			if (cn == null) throw new InvalidOperationException("Operation is not allowed when the object is closed.");
			DbCommand command = cn.CreateCommand();
			command.CommandText = Translate(sql, MySql);
			if (values != null)
				foreach (object value in values)
				{
					DbParameter parameter = command.CreateParameter();
					parameter.Value = value == null || value is System.Reflection.Missing ? DBNull.Value : value;
					command.Parameters.Add(parameter);
				}
			return command;
		}

		/// <summary>
		/// A column's value as ADO gives it from Jet: Long Integers as int, and a date stored from text the way Jet reads
		/// text into a date (in the current culture, as the code writes DateTime.Now into its SQL).
		/// </summary>
		static object Value(DbDataReader reader, int i, string type)
		{
			if (reader.IsDBNull(i)) return DBNull.Value;
			object value;
			try
			{
				value = reader.GetValue(i);
			}
			catch (FormatException)
			{
				value = reader.GetString(i);
			}
			DateTime date;
			if (value is string && Field.TypeOf(type, value) == DataTypeEnum.adDate && DateTime.TryParse((string)value, out date)) return date;
			if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
			return value;
		}
	}
}
