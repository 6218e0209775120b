using System;

namespace DataConversion
{
	/// <summary>
	/// How a delimited text file is written: the separator between fields, the qualifier that may enclose a field and
	/// whether the first record names the fields. A new format is ';' separated, with '"' as the qualifier when one is
	/// used, and a first record of field names.
	/// </summary>
	public class TextFormat
	{
		public char FieldSeparator = ';';
		public bool HaveTextQualifier;
		public char TextQualifier = '"';
		public bool IncludeFieldName = true;
		public int ColumnsCount;
		public bool FixedWidth;
		public int Width;
	}
}
