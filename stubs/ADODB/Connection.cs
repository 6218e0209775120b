// Stands in for ADO's Connection interface (COM, as tlbimp shapes it): `new Connection()` makes a ConnectionClass.
using System.Runtime.InteropServices;

namespace ADODB
{
	[ComImport, Guid("c2cc7082-a89c-1ad6-631a-2f66af5f00c0"), CoClass(typeof(ConnectionClass))]
	public interface Connection
	{
		int State { get; }
		void Open(string ConnectionString, string UserID, string Password, int Options);
		Recordset Execute(string CommandText, out object RecordsAffected, int Options);
		void Close();
		Recordset OpenSchema(SchemaEnum Schema, object Restrictions, object SchemaID);
	}
}
