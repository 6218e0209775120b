using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// An outside database: its name, provider and connection string. The connection is opened
	/// by DBConnectionsManager and is not saved.
	/// </summary>
	[Serializable]
	public class Database
	{
		[NonSerialized]
		public ADODB.Connection cn;
		public string cnstring;
		public string DatabaseName;
		public DataConversion.DataSourceFormat DataProvider;

		/// <summary>
		/// The names of the database's tables, its system tables left out.
		/// </summary>
		public string[] GetTableNames()
		{
			ArrayList names = new ArrayList();
			ADODB.Recordset rs = cn.OpenSchema(ADODB.SchemaEnum.adSchemaTables, Type.Missing, Type.Missing);
			while (!rs.EOF)
			{
				if (Convert.ToString(rs.Fields["TABLE_TYPE"].Value) == "TABLE")
				{
					names.Add(Convert.ToString(rs.Fields["TABLE_NAME"].Value));
				}
				rs.MoveNext();
			}
			rs.Close();
			return (string[])names.ToArray(typeof(string));
		}
	}
}
