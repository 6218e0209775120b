// Stands in for ADO's LockTypeEnum (COM type library): the members the code names.
namespace ADODB
{
	public enum LockTypeEnum { adLockReadOnly=1, adLockOptimistic=3 }
}
