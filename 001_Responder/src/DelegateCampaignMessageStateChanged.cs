/*
 * The signature for handlers told that an AutoresponderMessage changed state.
 */
namespace Responder
{
	public delegate void DelegateCampaignMessageStateChanged(AutoresponderMessage message);
}
