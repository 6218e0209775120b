using System;
using Common;

namespace Responder
{
	public class Tools2
	{
		//**************************************************************************************************
		public Tools2() {}

		//**************************************************************************************************
		static public CDO.Message ConfigureForwardMessage(CDO.Message message, ForwardedMessageOptions forwardedMessageOptions)
		{
			try
			{
				// Each of From, ReplyTo, To and Subject is replaced only when its Override flag is
				// true; otherwise the message keeps its own value.
				if (forwardedMessageOptions.From.Override == true)
				{
					message.From = String.Copy(forwardedMessageOptions.From.Text);
				}
				if (forwardedMessageOptions.ReplyTo.Override == true)
				{
					message.ReplyTo = String.Copy(forwardedMessageOptions.ReplyTo.Text);
				}
				if (forwardedMessageOptions.To.Override == true)
				{
					message.To = String.Copy(forwardedMessageOptions.To.Text);
				}
				if (forwardedMessageOptions.Subject.Override == true)
				{
					message.Subject = String.Copy(forwardedMessageOptions.Subject.Text);
				}
				// Header and footer are added only to HTML bodies (the forward puts the mail's body
				// there), each when the options ask for it; a plain-text-only message gets neither.
				if (message.HTMLBody != null && message.HTMLBody != "")
				{
					//---------------------------------------------------------------------------------
					// Move HTMLBody inside tag <BODY>:
					//---------------------------------------------------------------------------------
					int htmlPos = message.HTMLBody.IndexOf("<BODY", StringComparison.OrdinalIgnoreCase);
					// Without a BODY tag, the header goes first and the footer last.
					htmlPos = htmlPos < 0 ? -1 : message.HTMLBody.IndexOf(">", htmlPos);
					// The header goes right after the closing '>' of the opening BODY tag, and the
					// footer just before "</BODY>".
					if (forwardedMessageOptions.AddHeader)
						message.HTMLBody = message.HTMLBody.Insert(htmlPos + 1, "\r\n" + forwardedMessageOptions.HeaderText);
					htmlPos = message.HTMLBody.IndexOf("</BODY>", StringComparison.OrdinalIgnoreCase);
					if (forwardedMessageOptions.AddFooter)
						message.HTMLBody = message.HTMLBody.Insert(htmlPos < 0 ? message.HTMLBody.Length : htmlPos, "\r\n" + forwardedMessageOptions.FooterText);
				}
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
			return message;

		}
	}
}
