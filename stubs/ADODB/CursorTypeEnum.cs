// Stands in for ADO's CursorTypeEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum CursorTypeEnum { adOpenKeyset=1, adOpenDynamic=2 }
}
