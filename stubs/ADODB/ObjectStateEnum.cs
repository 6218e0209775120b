// Stands in for ADO's ObjectStateEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum ObjectStateEnum { adStateOpen=1 }
}
