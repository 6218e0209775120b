using System;

namespace Common
{
	/// <summary>
	/// Opens the connections of the outside databases.
	/// </summary>
	public class DBConnectionsManager
	{
		/// <summary>
		/// A database that fails to open is reported and keeps no connection.
		/// </summary>
		public void Open(Database database)
		{
			try
			{
				ADODB.Connection cn = new ADODB.ConnectionClass();
				cn.Open(database.cnstring, "", "", -1);
				database.cn = cn;
			}
			catch (Exception e)
			{
				ExMgr.Error("Can not open database " + database.DatabaseName + ".", e);
			}
		}
	}
}
