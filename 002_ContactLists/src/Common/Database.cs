using System;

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

		public string[] GetTableNames() { throw new NotImplementedException(); }
	}
}
