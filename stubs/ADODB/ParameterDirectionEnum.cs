// Stands in for ADO's ParameterDirectionEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum ParameterDirectionEnum { adParamInput=1 }
}
