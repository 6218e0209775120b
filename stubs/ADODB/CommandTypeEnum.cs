// Stands in for ADO's CommandTypeEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum CommandTypeEnum { adCmdText=1 }
}
