using System;

namespace Responder
{
	/// <summary>
	/// When a follow-up message is due: TimeInterval after the contact's last message.
	/// </summary>
	[Serializable]
	public class SchedulerTask
	{
		public TimeSpan TimeInterval = TimeSpan.FromDays(1);
	}
}
