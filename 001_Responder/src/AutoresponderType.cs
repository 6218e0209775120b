/*
 * Two autoresponder kinds; only Followup gets opt-out conditions and added messages.
 */
namespace Responder
{
	public enum AutoresponderType { Simple, Followup }
}
