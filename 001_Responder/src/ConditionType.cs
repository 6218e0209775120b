/*
 * The kinds of condition; Contains is the only one defined.
 */
namespace Responder
{
	public enum ConditionType { Contains }
}
