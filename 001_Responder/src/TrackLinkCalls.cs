using System;
using System.Collections;

namespace Responder
{
	/// <summary>
	/// The tracked links of one message (campaign AutoresponderTrackID, message MessageTrackID), each once.
	/// </summary>
	[Serializable]
	public class TrackLinkCalls : ArrayList
	{
		public int AutoresponderTrackID;
		public int MessageTrackID;

		public TrackLinkCalls(int autoresponderTrackID, int messageTrackID)
		{
			AutoresponderTrackID = autoresponderTrackID;
			MessageTrackID = messageTrackID;
		}

		public new TrackLinkCall this[int index]
		{
			get { return (TrackLinkCall)base[index]; }
		}

		/// <summary>
		/// The call of that link; null when the message has no such link.
		/// </summary>
		public TrackLinkCall this[string link]
		{
			get
			{
				foreach (TrackLinkCall call in this)
				{
					if (call.Link == link) return call;
				}
				return null;
			}
		}

		public bool Contains(string link)
		{
			return this[link] != null;
		}

		public void Add(string link)
		{
			base.Add(new TrackLinkCall(link));
		}

		public new TrackLinkCalls Clone()
		{
			TrackLinkCalls calls = new TrackLinkCalls(AutoresponderTrackID, MessageTrackID);
			calls.AddRange(this);
			return calls;
		}
	}
}
