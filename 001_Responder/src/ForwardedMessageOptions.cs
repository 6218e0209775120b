using System;

namespace Responder
{
	/// <summary>
	/// How an autoresponder forwards a mail: the headers it overrides, and the header and footer
	/// it adds to the body.
	/// </summary>
	[Serializable]
	public class ForwardedMessageOptions
	{
		public OverrideField From = new OverrideField();
		public OverrideField ReplyTo = new OverrideField();
		public OverrideField To = new OverrideField();
		public OverrideField Subject = new OverrideField();
		public OverrideField ReturnPath = new OverrideField();
		public bool SignMessage;
		public bool ConvertMessage;
		public bool StripAttachments;
		public bool AddHeader;
		public bool AddFooter;
		public string HeaderText = "";
		public bool HeaderHtml;
		public string FooterText = "";
		public bool FooterHtml;
	}
}
