/*
 * An empty class that adds nothing to the Message it derives from.
 */
namespace CDO
{
	public class MessageClass : Message
	{
	}
}
