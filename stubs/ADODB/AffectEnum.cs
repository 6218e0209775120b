// Stands in for ADO's AffectEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum AffectEnum { adAffectCurrent=1 }
}
