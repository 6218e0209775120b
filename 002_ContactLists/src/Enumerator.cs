using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;

namespace ContactLists
{
	/// <summary>
	/// The rows of the data source that DataSourceIterator opened, each an Interfaces.iFields found by column name: the
	/// records of a text file in its TextFormat (under the names of its first record, or Column0, Column1...), the rows
	/// of a worksheet under the names in its first row (up to the first empty row), the contacts of an address book
	/// (Name, Email) or the rows of a recordset. It reads forward only.
	/// </summary>
	public class Enumerator : IEnumerator
	{
		private DataConversion.DataSource source;
		private StreamReader reader;
		private Excel.Worksheet worksheet;
		private WABHelper.WABAccess wab;
		private ADODB.Recordset rs;
		private string[] names;
		private int row;
		private MemFields current;

		public Enumerator(DataConversion.DataSource source, StreamReader reader)
		{
			this.source = source;
			this.reader = reader;
		}

		public Enumerator(DataConversion.DataSource source, Excel.Worksheet worksheet)
		{
			this.source = source;
			this.worksheet = worksheet;
		}

		public Enumerator(DataConversion.DataSource source, WABHelper.WABAccess wab)
		{
			this.source = source;
			this.wab = wab;
		}

		public Enumerator(DataConversion.DataSource source, ADODB.Recordset rs)
		{
			this.source = source;
			this.rs = rs;
		}

		public object Current
		{
			get { return current; }
		}

		public bool MoveNext()
		{
			if (reader != null) current = NextRecord();
			else if (worksheet != null) current = NextSheetRow();
			else if (wab != null) current = NextContact();
			else current = NextRow();
			return current != null;
		}

		public void Reset()
		{
			throw new NotSupportedException("A data source is read forward only.");
		}

		private MemFields NextRecord()
		{
			DataConversion.TextFormat format = source.txtFormat;
			string[] values = ReadRecord(format);
			if (names == null && values != null)
			{
				names = new string[values.Length];
				for (int i = 0; i < names.Length; i++)
				{
					// Names as the import wizard shows them: a name that repeats an earlier one becomes Field and its index.
					names[i] = !format.IncludeFieldName ? "Column" + i : Array.IndexOf(values, values[i]) < i ? "Field" + i : values[i];
				}
				if (format.IncludeFieldName) values = ReadRecord(format);
			}
			if (values == null) return null;
			MemFields fields = new MemFields();
			for (int i = 0; i < names.Length; i++)
			{
				fields.Add(names[i], i < values.Length ? values[i] : "");
			}
			return fields;
		}

		/// <summary>
		/// The fields of the next record not blank, or null at the end: a qualified field may hold separators and line
		/// breaks, and a doubled qualifier in it stands for one.
		/// </summary>
		private string[] ReadRecord(DataConversion.TextFormat format)
		{
			string line = reader.ReadLine();
			while (line != null && line.Length == 0) line = reader.ReadLine();
			if (line == null) return null;
			List<string> values = new List<string>();
			StringBuilder value = new StringBuilder();
			bool quoted = false;
			for (int i = 0; ; i++)
			{
				if (i == line.Length)
				{
					string next = quoted ? reader.ReadLine() : null;
					if (next == null) break;
					value.Append("\r\n");
					line = next;
					i = -1;
				}
				else if (format.HaveTextQualifier && line[i] == format.TextQualifier)
				{
					if (quoted && i + 1 < line.Length && line[i + 1] == format.TextQualifier) value.Append(line[++i]);
					else quoted = !quoted;
				}
				else if (line[i] == format.FieldSeparator && !quoted)
				{
					values.Add(value.ToString());
					value.Length = 0;
				}
				else value.Append(line[i]);
			}
			values.Add(value.ToString());
			return values.ToArray();
		}

		private MemFields NextSheetRow()
		{
			if (names == null)
			{
				List<string> header = new List<string>();
				for (int j = 1; Cell(1, j) != null; j++) header.Add(Convert.ToString(Cell(1, j)));
				names = header.ToArray();
				row = 1;
			}
			row++;
			MemFields fields = new MemFields();
			bool empty = true;
			for (int j = 0; j < names.Length; j++)
			{
				object value = Cell(row, j + 1);
				if (value != null) empty = false;
				fields.Add(names[j], value ?? "");
			}
			return empty ? null : fields;
		}

		private object Cell(int i, int j)
		{
			return ((Excel.Range)((Excel._Worksheet)worksheet).Cells[i, j]).Value2;
		}

		private MemFields NextContact()
		{
			if (row > 0) wab.MoveNext();
			if (++row > wab.Count) return null;
			MemFields fields = new MemFields();
			fields.Add("Name", wab.GetProperty("Name"));
			fields.Add("Email", wab.GetProperty("Email"));
			return fields;
		}

		private MemFields NextRow()
		{
			if (row++ > 0) rs.MoveNext();
			return rs.EOF ? null : new MemFields(rs.Fields);
		}
	}
}
