/*
 * An empty public class in the Responder namespace, with no members.
 */
namespace Responder
{
	public class ApplicationUpdateData
	{
	}
}
