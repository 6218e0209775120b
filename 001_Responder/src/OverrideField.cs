using System;

namespace Responder
{
	/// <summary>
	/// A header of a forwarded mail: its Text replaces the mail's own value when Override is set.
	/// </summary>
	[Serializable]
	public class OverrideField
	{
		public bool Override;
		public string Text = "";
	}
}
