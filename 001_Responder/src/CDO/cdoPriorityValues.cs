/*
 * Three priority levels: low below and high above the normal zero.
 */
namespace CDO
{
	public enum cdoPriorityValues { cdoLow=-1, cdoNormal=0, cdoHigh=1 }
}
