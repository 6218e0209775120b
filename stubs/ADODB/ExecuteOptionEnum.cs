// Stands in for ADO's ExecuteOptionEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum ExecuteOptionEnum { adExecuteNoRecords=128 }
}
