/*
 * Names four message states: New, Sending, Stopped and Sent.
 */
namespace Responder
{
	public enum AutoresponderMessageState { New, Sending, Stopped, Sent }
}
