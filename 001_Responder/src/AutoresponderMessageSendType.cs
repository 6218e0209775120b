/*
 * Names two send modes for a message: Once and HoldQueue.
 */
namespace Responder
{
	public enum AutoresponderMessageSendType { Once, HoldQueue }
}
