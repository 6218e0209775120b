// Stands in for the data type of the vendor's tracking web service: one message's counts, as GetMessageStatistics answers them.

namespace Responder.TrackingService
{
	public class MessageStatistics
	{
		public int CampaignID;
		public int MessageID;
		/// <summary>Addresses that opened the message, each once.</summary>
		public int OpenCount;
		/// <summary>Clicks on the message's tracked links, every click; the link "Unsubscribe" is not one of them.</summary>
		public int ClickCount;
		/// <summary>Addresses that clicked the link "Unsubscribe", each once.</summary>
		public int UnsubscribeCount;
	}
}
