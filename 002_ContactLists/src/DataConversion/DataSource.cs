using System;
using System.Collections;
using System.Collections.Generic;

namespace DataConversion
{
	/// <summary>
	/// Where rows are read from or written to: a file (Name) of the given format, or a database (ConnectionString, or
	/// Name for an Access file) with its table or query. ColumnsMapping names, for each field of a contact, the source's
	/// column that holds it.
	/// </summary>
	public class DataSource
	{
		public string Name;
		public DataSourceFormat dsFormat;
		public TextFormat txtFormat;
		public Hashtable ColumnsMapping = new Hashtable();
		public string CommandText;
		public string ConnectionString;
		public string TableName;
		public string ListName;
		public bool MoreLists;

		public DataSource()
		{
		}

		public DataSource(DataSourceFormat format, string name)
		{
			dsFormat = format;
			Name = name;
		}

		/// <summary>
		/// The column names of the table TableName.
		/// </summary>
		public List<string> GetFields()
		{
			ADODB.Recordset rs = new DataConverter().ImportRecordset(this, "SELECT * FROM [" + TableName + "] WHERE 1 = 0");
			List<string> fields = new List<string>();
			foreach (ADODB.Field field in rs.Fields)
			{
				fields.Add(field.Name);
			}
			rs.Close();
			return fields;
		}
	}
}
