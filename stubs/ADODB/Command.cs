// Stands in for ADO's Command interface (COM, as tlbimp shapes it): `new Command()` makes a CommandClass.
using System.Runtime.InteropServices;

namespace ADODB
{
	[ComImport, Guid("ee97be03-cb04-119a-f450-14d815621ce1"), CoClass(typeof(CommandClass))]
	public interface Command
	{
		Parameters Parameters { get; }
		string CommandText { get; set; }
		Connection ActiveConnection { get; set; }
		Parameter CreateParameter(string Name, DataTypeEnum Type, ParameterDirectionEnum Direction, int Size = 0, object Value = null);
		Recordset Execute(out object RecordsAffected, ref object Parameters, int Options);
	}
}
