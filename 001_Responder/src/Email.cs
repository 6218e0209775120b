using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Responder
{
	/// <summary>
	/// A mail in one of the autoresponder's folders: its MIME text, the parsed message and what
	/// the SMTP server answered when it was sent. It is stored as a binary blob beside the MIME
	/// text, and the message is parsed again from the MIME text on each load.
	/// </summary>
	[Serializable]
	public class Email
	{
		public int ID;
		public string SUID;
		public DateTime Date;
		public string Mime;
		public int Processed;
		public int SMTPCode;
		public string SMTPMessage;
		public string SMTPLog;
		public DateTime LastAttempt;
		public int MessageID;
		public string Account;
		public string From;
		public string Subject;
		/// <summary>
		/// The HTML body, or the text body when the mail has no HTML.
		/// </summary>
		public string Body;
		[NonSerialized]
		public CDO.Message Message;
		public Contact Contact;
		public EmailInfo EmailInfo;
		/// <summary>
		/// The "Name: value" lines of the body, by name, for the [Name] fields of a reply.
		/// </summary>
		public Hashtable CustomFields = new Hashtable();

		private static Regex regexCustomField = new Regex(@"^[ \t]*([^\r\n:\[\]]{1,40}?)[ \t]*:[ \t]*([^\r\n]*?)[ \t]*\r?$", RegexOptions.Multiline);

		public Email()
		{
		}

		public Email(string mime)
		{
			Parse(mime);
		}

		public void Parse(string mime)
		{
			Mime = mime;
			Message = new CDO.Message();
			Message.Data = mime;
			From = Message.From;
			Subject = Message.Subject;
			Body = Message.HTMLBody.Length > 0 ? Message.HTMLBody : Message.TextBody;
			CustomFields = new Hashtable();
		}

		/// <summary>
		/// The field that a condition or a search names: From, To, Subject, or else the body.
		/// </summary>
		public string GetField(string field)
		{
			switch (field)
			{
				case "From":
					return From;
				case "To":
					return Message.To;
				case "Subject":
					return Subject;
				default:
					return Body;
			}
		}

		public void GetCustomFields()
		{
			if (Message == null)
				return;
			string text = Message.TextBody.Length > 0 ? Message.TextBody : Body;
			for (Match match = regexCustomField.Match(text); match.Success; match = match.NextMatch())
			{
				if (!CustomFields.ContainsKey(match.Groups[1].Value))
					CustomFields[match.Groups[1].Value] = match.Groups[2].Value;
			}
		}

		/// <summary>
		/// Puts this mail's values in place of the fields in text: [From], [From-Email] (its
		/// address, URL-encoded after the tracking address's email=), [To], [Subject], the custom
		/// fields, [Body] (the HTML or text body) and [TextBody]. The bodies go last, so field names
		/// inside them are left as they are.
		/// </summary>
		public string FillFieldsIn(string text)
		{
			string email = Common.EmailTools.GetEmail(From);
			text = text.Replace("[From]", From).Replace("email=[From-Email]", "email=" + Uri.EscapeDataString(email)).Replace("[From-Email]", email).Replace("[To]", Message.To).Replace("[Subject]", Subject);
			foreach (DictionaryEntry field in CustomFields)
			{
				text = text.Replace("[" + field.Key + "]", (string)field.Value);
			}
			return text.Replace("[Body]", Body).Replace("[TextBody]", Message.TextBody);
		}
	}
}
