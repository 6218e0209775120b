using System;

namespace Responder
{
	/// <summary>
	/// A link of a message that the tracking service counts the clicks of.
	/// </summary>
	[Serializable]
	public class TrackLinkCall
	{
		public string Link;

		public TrackLinkCall(string link)
		{
			Link = link;
		}
	}
}
