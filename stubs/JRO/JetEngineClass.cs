// Stands in for JRO's JetEngine coclass (Jet Replication Objects, COM): compacts the SQLite file that ADODB stands on.
using System;
using System.IO;

namespace JRO
{
	public class JetEngineClass : JetEngine
	{
		/// <summary>
		/// Writes a compacted copy of the source database as the destination, which must not exist yet (as with Jet).
		/// </summary>
		public virtual void CompactDatabase(string SourceConnection, string Destconnection)
		{
			string destination = ADODB.ConnectionClass.FileOf(Destconnection);
			if (File.Exists(destination)) throw new IOException("Database already exists: " + destination);
			ADODB.ConnectionClass source = new ADODB.ConnectionClass();
			source.Open(SourceConnection, "", "", -1);
			try
			{
				source.Run("VACUUM INTO ?", new object[] { destination });
			}
			finally
			{
				source.Close();
			}
		}
	}
}
