/*
 * Declares an empty Charsets class that has no members.
 */
namespace Responder
{
	public class Charsets
	{
	}
}
