// Stands in for ADO's Recordset coclass (COM): the rows of a query read from its connection, with a cursor; the rows of
// one table ("SELECT * FROM table ...", or the table's name) can be added, changed and deleted and are written back.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ADODB
{
	public class RecordsetClass : Recordset
	{
		ConnectionClass cn;
		string source, table;
		List<object[]> rows;
		bool[] changed;
		// The current row as it was before the columns set since the last Update.
		object[] original;
		int position;
		internal string[] names, types;
		// An updatable recordset reads each row's SQLite rowid as column 0, which Fields does not show (DBNull: a row added
		// by AddNew and not written yet).
		internal int first;

		public virtual void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
		{
			cn = (ConnectionClass)ActiveConnection;
			string text = ((string)Source).Trim();
			if (Regex.IsMatch(text, @"^(\[[^\]]+\]|\w+)$")) text = "SELECT * FROM " + text;
			if (!Regex.IsMatch(text, @"^SELECT\b", RegexOptions.IgnoreCase))
			{
				// An action query leaves the recordset closed, as in ADO.
				cn.Run(text, null);
				rows = null;
				return;
			}
			Match single = Regex.Match(text, @"^SELECT\s+\*\s+FROM\s+(\[[^\]]+\]|\w+)\s*(WHERE\b|ORDER\b|$)", RegexOptions.IgnoreCase);
			// Rows can be written back to SQLite tables, which have a rowid.
			if (cn.MySql) single = Match.Empty;
			table = single.Success ? single.Groups[1].Value : null;
			first = single.Success ? 1 : 0;
			source = single.Success ? "SELECT rowid AS [ADO rowid], " + text.Substring(text.IndexOf('*')) : text;
			Requery();
		}

		public virtual object ActiveConnection { get { return cn; } set { cn = (ConnectionClass)value; } }
		public virtual bool EOF { get { return position >= rows.Count; } }
		public virtual bool BOF { get { return position < 0 || rows.Count == 0; } }
		public virtual Fields Fields { get { return new Fields(this); } }
		public virtual int State { get { return rows == null ? 0 : (int)ObjectStateEnum.adStateOpen; } }
		public virtual int RecordCount { get { return rows.Count; } }

		public virtual void MoveNext()
		{
			Move(1);
		}

		public virtual void MoveFirst()
		{
			position = 0;
		}

		public virtual void Move(int NumRecords, object Start = null)
		{
			position = Math.Max(-1, Math.Min(rows.Count, position + NumRecords));
		}

		/// <summary>
		/// Finds, from the current row on, the first row whose column equals the value: "column = 'text'" or "column = number".
		/// Without one, the cursor stops at EOF.
		/// </summary>
		public virtual void Find(string Criteria, int SkipRecords, SearchDirectionEnum SearchDirection, object Start)
		{
			Match criteria = Regex.Match(Criteria, @"^\s*\[?(\w+)\]?\s*=\s*(?:'((?:[^']|'')*)'|(\S+))\s*$");
			if (!criteria.Success) throw new ArgumentException("Find criteria not understood: " + Criteria);
			Field field = Fields[criteria.Groups[1].Value];
			string value = criteria.Groups[2].Success ? criteria.Groups[2].Value.Replace("''", "'") : criteria.Groups[3].Value;
			Move(SkipRecords);
			for (position = Math.Max(position, 0); !EOF; MoveNext())
				if (string.Equals(Convert.ToString(field.Value), value, StringComparison.OrdinalIgnoreCase)) return;
		}

		public virtual void AddNew(object FieldList = null, object Values = null)
		{
			object[] row = new object[names.Length];
			for (int i = 0; i < row.Length; i++) row[i] = DBNull.Value;
			rows.Add(row);
			position = rows.Count - 1;
		}

		/// <summary>
		/// Writes the columns set since the last Update to the current row's table row, or inserts a row added by AddNew.
		/// </summary>
		public virtual void Update(object Fields = null, object Values = null)
		{
			if (changed == null) return;
			if (table == null) throw new InvalidOperationException("The recordset is not updatable.");
			List<string> columns = new List<string>();
			List<object> values = new List<object>();
			for (int i = first; i < names.Length; i++)
			{
				if (!changed[i]) continue;
				columns.Add("[" + names[i] + "]");
				values.Add(rows[position][i]);
			}
			changed = null;
			object rowid = rows[position][0];
			if (rowid != DBNull.Value)
			{
				values.Add(rowid);
				cn.Run(string.Format("UPDATE {0} SET {1} = ? WHERE rowid = ?", table, string.Join(" = ?, ", columns)), values.ToArray());
				return;
			}
			rowid = cn.Insert(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(", ", columns), string.Join(", ", columns.ConvertAll(c => "?"))), values.ToArray());
			// Read back for the values the database gave (the AutoNumber ID).
			string[] n, t;
			rows[position] = cn.Read(string.Format("SELECT rowid, * FROM {0} WHERE rowid = ?", table), new object[] { rowid }, out n, out t)[0];
		}

		/// <summary>
		/// Drops the columns set since the last Update: the current row has its values back.
		/// </summary>
		public virtual void CancelUpdate()
		{
			if (changed != null) rows[position] = original;
			changed = null;
		}

		public virtual void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent)
		{
			cn.Run(string.Format("DELETE FROM {0} WHERE rowid = ?", table), new object[] { rows[position][0] });
			rows.RemoveAt(position);
			// As in ADO, the next MoveNext reaches the row that followed the deleted one.
			position--;
		}

		public virtual void Requery(int Options = -1)
		{
			rows = cn.Read(source, null, out names, out types);
			changed = null;
			position = 0;
		}

		public virtual void Close()
		{
			rows = null;
		}

		internal object GetValue(int index)
		{
			if (EOF || BOF) throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
			return rows[position][index];
		}

		internal void SetValue(int index, object value)
		{
			GetValue(index);
			if (changed == null)
			{
				changed = new bool[names.Length];
				original = (object[])rows[position].Clone();
			}
			rows[position][index] = value ?? DBNull.Value;
			changed[index] = true;
		}
	}
}
