// Stands in for ADO's Field (COM): one column of a Recordset's current row.
using System;

namespace ADODB
{
	public class Field
	{
		readonly RecordsetClass rs;
		readonly int index;

		internal Field(RecordsetClass rs, int index)
		{
			this.rs = rs;
			this.index = index;
		}

		public object Value { get { return rs.GetValue(index); } set { rs.SetValue(index, value); } }
		public string Name { get { return rs.names[index]; } }
		public DataTypeEnum Type { get { return TypeOf(rs.types[index], rs.EOF || rs.BOF ? null : Value); } }

		/// <summary>
		/// The ADO type of a column from its declared SQLite type, or from its value where the column is computed.
		/// </summary>
		internal static DataTypeEnum TypeOf(string declared, object value)
		{
			string type = declared.ToUpperInvariant();
			if (type.Contains("INT") || type == "COUNTER") return DataTypeEnum.adInteger;
			if (type.Contains("DATE")) return DataTypeEnum.adDate;
			if (type == "BIT" || type == "BOOLEAN") return DataTypeEnum.adBoolean;
			if (type.Contains("BLOB") || type.Contains("BINARY")) return DataTypeEnum.adLongVarBinary;
			if (type.Contains("REAL") || type.Contains("DOUBLE") || type.Contains("FLOAT")) return DataTypeEnum.adDouble;
			if (type.Length > 0 || value == null) return DataTypeEnum.adVarWChar;
			if (value is int) return DataTypeEnum.adInteger;
			if (value is long) return DataTypeEnum.adBigInt;
			if (value is double) return DataTypeEnum.adDouble;
			if (value is byte[]) return DataTypeEnum.adLongVarBinary;
			return DataTypeEnum.adVarWChar;
		}
	}
}
