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
			// Never returned; the passed-in message is changed in place and returned.
			CDO.Message result = new CDO.Message();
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
				// Header and footer are added only to HTML bodies; a plain-text-only message gets
				// neither.
				if (message.HTMLBody != null && message.HTMLBody != "")
				{
					//---------------------------------------------------------------------------------
					// Move HTMLBody inside tag <BODY>:
					//---------------------------------------------------------------------------------
					int htmlPos = message.HTMLBody.IndexOf("<BODY");
					// Searches for the upper-case tags only, so a body with lower-case tags makes
					// these searches fail and lands in the catch, which alerts and still returns
					// the message.
					htmlPos = message.HTMLBody.IndexOf(">", htmlPos);
					// The header goes right after the closing '>' of the opening BODY tag, and the
					// footer just before "</BODY>".
					message.HTMLBody = message.HTMLBody.Insert(htmlPos + 1, "\r\n" + forwardedMessageOptions.HeaderText);
					htmlPos = message.HTMLBody.IndexOf("</BODY>");
					message.HTMLBody = message.HTMLBody.Insert(htmlPos, "\r\n" + forwardedMessageOptions.FooterText);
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
