// Stands in for ADO's SearchDirectionEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum SearchDirectionEnum { adSearchForward=1 }
}
