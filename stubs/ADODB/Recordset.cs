// Stands in for ADO's Recordset interface (COM, as tlbimp shapes it): `new Recordset()` makes a RecordsetClass.
using System.Runtime.InteropServices;

namespace ADODB
{
	[ComImport, Guid("007598da-cd50-ee52-cd93-14895d7ad0c1"), CoClass(typeof(RecordsetClass))]
	public interface Recordset
	{
		void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options);
		bool EOF { get; }
		bool BOF { get; }
		Fields Fields { get; }
		int State { get; }
		int RecordCount { get; }
		void MoveNext();
		void Close();
	}
}
