using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using MimeKit.Utils;

namespace CDO
{
	/// <summary>
	/// An e-mail message: its headers, its text and HTML bodies, the resources the HTML shows
	/// (related parts) and its attachments. Data is the whole MIME text; parsing and building it
	/// is handed on to MimeKit. A header that is absent reads as "". The body is rebuilt from its
	/// pieces only after one of them has changed, so a parsed message keeps its body as it came.
	/// </summary>
	public class Message : BodyPart
	{
		/// <summary>
		/// When set, AddRelatedBodyParts also loads the images that the HTML takes from web
		/// servers into the message.
		/// </summary>
		public static bool AddSrcFromServers;

		private static Regex regexScheme = new Regex(@"^[a-zA-Z][a-zA-Z0-9+.\-]*:");

		private MimeMessage mime = NewMime();
		private string textBody = "";
		private string htmlBody = "";
		private string charset = "utf-8";
		private bool mimeFormatted = true;
		private BodyParts attachments;
		private ArrayList related = new ArrayList();
		private bool bodyChanged;

		public Message()
		{
			attachments = new BodyParts(this);
		}

		/// <summary>
		/// A message with only a Date header. It has no Message-Id: one stored message is sent
		/// many times, and its mails must not share one.
		/// </summary>
		private static MimeMessage NewMime()
		{
			MimeMessage message = new MimeMessage();
			message.Headers.Remove(HeaderId.MessageId);
			message.Headers.Remove(HeaderId.From);
			message.Headers.Remove(HeaderId.Subject);
			return message;
		}

		/// <summary>
		/// The date as mail headers write it, for example "Tue, 03 Feb 2026 10:15:00 +0100".
		/// </summary>
		public static string GetRFCDate()
		{
			return DateUtils.FormatDate(DateTimeOffset.Now);
		}

		public static void DeleteBaseUrlFromHTMLContent(ref string html)
		{
			html = Regex.Replace(html, @"<base\b[^>]*>", "", RegexOptions.IgnoreCase);
		}

		#region Headers
		private string GetHeader(string name)
		{
			string value = mime.Headers[name];
			return value == null ? "" : value;
		}

		private void SetHeader(string name, string value)
		{
			if (value == null || value.Length == 0)
				mime.Headers.Remove(name);
			else
				mime.Headers[name] = value;
		}

		public string From { get { return GetHeader("From"); } set { SetHeader("From", value); } }
		public string To { get { return GetHeader("To"); } set { SetHeader("To", value); } }
		public string CC { get { return GetHeader("Cc"); } set { SetHeader("Cc", value); } }
		public string Sender { get { return GetHeader("Sender"); } set { SetHeader("Sender", value); } }
		public string ReplyTo { set { SetHeader("Reply-To", value); } }
		public string Subject { get { return GetHeader("Subject"); } set { SetHeader("Subject", value); } }
		public string XLoop { get { return GetHeader("X-Loop"); } set { SetHeader("X-Loop", value); } }
		public string FEAXLoop { get { return GetHeader("X-FEA-Loop"); } set { SetHeader("X-FEA-Loop", value); } }

		public DateTime Date
		{
			set { mime.Date = value; }
		}

		/// <summary>
		/// A whole header line, such as "Disposition-Notification-To: a@example.com", that asks
		/// for a read receipt; "" asks for none.
		/// </summary>
		public string Notification
		{
			set
			{
				mime.Headers.Remove("Disposition-Notification-To");
				if (value != null && value.IndexOf(':') > 0)
				{
					int colon = value.IndexOf(':');
					mime.Headers.Add(value.Substring(0, colon).Trim(), value.Substring(colon + 1).Trim());
				}
			}
		}

		public cdoPriorityValues Priority
		{
			set
			{
				if (value == cdoPriorityValues.cdoHigh)
					mime.XPriority = XMessagePriority.High;
				else if (value == cdoPriorityValues.cdoLow)
					mime.XPriority = XMessagePriority.Low;
				else
					mime.XPriority = XMessagePriority.Normal;
			}
		}
		#endregion

		#region Body
		public string TextBody
		{
			get { return textBody; }
			set { textBody = value == null ? "" : value; bodyChanged = true; }
		}

		public string HTMLBody
		{
			get { return htmlBody; }
			set { htmlBody = value == null ? "" : value; bodyChanged = true; }
		}

		/// <summary>
		/// The charset of the text and HTML bodies.
		/// </summary>
		public override string Charset
		{
			get { return charset; }
			set { charset = value; bodyChanged = true; }
		}

		public BodyPart TextBodyPart
		{
			get { return this; }
		}

		/// <summary>
		/// False for a plain-text message: the HTML body and its related parts are then left out.
		/// </summary>
		public bool MimeFormatted
		{
			get { return mimeFormatted; }
			set { mimeFormatted = value; bodyChanged = true; }
		}

		public BodyParts Attachments
		{
			get { return attachments; }
		}

		/// <summary>
		/// Attaches the file that URL names (its path, with / or \ between folders).
		/// </summary>
		public BodyPart AddAttachment(string URL, string UserName = "", string Password = "")
		{
			string name = URL.Substring(URL.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			BodyPart part = new BodyPart(new BodyBuilder().Attachments.Add(name, File.ReadAllBytes(URL)));
			attachments.Add(part);
			bodyChanged = true;
			return part;
		}

		public void DeleteAllAttachments()
		{
			attachments.Clear();
			bodyChanged = true;
		}

		public void DeleteAllRelatedBodyParts()
		{
			related.Clear();
			bodyChanged = true;
		}

		public void SetContentAndCharsetForMHTMLBody(string html, string charset)
		{
			HTMLBody = html;
			Charset = charset;
		}

		/// <summary>
		/// Puts the local images that the HTML body shows (src and background, relative to the
		/// document's BaseUrl) into the message as related parts, and points the HTML at them by
		/// Content-ID. Images from web servers are put in only when AddSrcFromServers is set;
		/// a source that can't be read stays as it is.
		/// </summary>
		public void AddRelatedBodyParts(Common.HtmlEditorDocument document)
		{
			Uri baseUri = null;
			if (document.BaseUrl != null && document.BaseUrl.Length > 0)
				baseUri = new Uri(document.BaseUrl);

			HTMLBody = Common.HTMLBuilder.regexSource.Replace(htmlBody, delegate(Match match)
			{
				string src = match.Groups[2].Value;
				Uri uri;
				if (regexScheme.IsMatch(src))
					uri = new Uri(src);
				else if (baseUri != null)
					uri = new Uri(baseUri, src);
				else
					return match.Value;

				byte[] data;
				try
				{
					if (uri.IsFile)
						data = File.ReadAllBytes(uri.LocalPath);
					else if (AddSrcFromServers && uri.Scheme.StartsWith("http"))
						data = new WebClient().DownloadData(uri);
					else
						return match.Value;
				}
				catch (Exception)
				{
					return match.Value;
				}
				MimeEntity part = new BodyBuilder().LinkedResources.Add(Path.GetFileName(uri.LocalPath), data);
				part.ContentId = MimeUtils.GenerateMessageId();
				related.Add(part);
				return match.Groups[1].Value + "cid:" + part.ContentId;
			});
		}

		/// <summary>
		/// Makes the HTML body's relative sources absolute under baseUrl, so they load from the
		/// web server.
		/// </summary>
		public void AddPrefixForRelativeSourcesInHTML(string baseUrl)
		{
			Uri baseUri = new Uri(baseUrl);
			HTMLBody = Common.HTMLBuilder.regexSource.Replace(htmlBody, delegate(Match match)
			{
				string src = match.Groups[2].Value;
				if (regexScheme.IsMatch(src) || src.StartsWith("#"))
					return match.Value;
				return match.Groups[1].Value + new Uri(baseUri, src).AbsoluteUri;
			});
		}

		/// <summary>
		/// Text and HTML become multipart/alternative, the HTML with its related parts
		/// multipart/related, and attachments go beside them in multipart/mixed.
		/// </summary>
		private void BuildBody()
		{
			BodyBuilder builder = new BodyBuilder();
			bool html = mimeFormatted && htmlBody.Length > 0;
			if (textBody.Length > 0 || !html)
				builder.TextBody = textBody;
			if (html)
			{
				builder.HtmlBody = htmlBody;
				foreach (MimeEntity part in related)
					builder.LinkedResources.Add(part);
			}
			foreach (BodyPart part in attachments)
				builder.Attachments.Add(part.Part);
			mime.Body = builder.ToMessageBody();

			foreach (MimeEntity part in mime.BodyParts)
			{
				TextPart text = part as TextPart;
				if (text != null && !text.IsAttachment && (text.IsPlain || text.IsHtml))
				{
					try
					{
						text.SetText(charset, text.Text);
					}
					catch (Exception)
					{
						// a charset that .NET does not know leaves the text in utf-8
					}
				}
			}
			mime.Prepare(EncodingConstraint.SevenBit);
			bodyChanged = false;
		}
		#endregion

		/// <summary>
		/// The whole message as MIME text, lines ending in CRLF.
		/// </summary>
		public string Data
		{
			get
			{
				if (bodyChanged)
					BuildBody();
				FormatOptions options = FormatOptions.Default.Clone();
				options.NewLineFormat = NewLineFormat.Dos;
				using (MemoryStream stream = new MemoryStream())
				{
					mime.WriteTo(options, stream);
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			set
			{
				if (value == null || value.Length == 0)
					mime = NewMime();
				else
					mime = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(value)));

				// MimeKit gives the bodies with the line ends of the machine; the program's are CRLF
				textBody = mime.TextBody == null ? "" : Regex.Replace(mime.TextBody, "\r?\n", "\r\n");
				htmlBody = mime.HtmlBody == null ? "" : Regex.Replace(mime.HtmlBody, "\r?\n", "\r\n");
				charset = "utf-8";
				attachments.Clear();
				related.Clear();
				bool charsetFound = false;
				foreach (MimeEntity part in mime.BodyParts)
				{
					TextPart text = part as TextPart;
					if (part.IsAttachment)
					{
						attachments.Add(new BodyPart(part));
					}
					else if (text != null && (text.IsPlain || text.IsHtml))
					{
						if (!charsetFound && text.ContentType.Charset != null)
							charset = text.ContentType.Charset;
						// the first body's charset is the message's
						charsetFound = true;
					}
					else
					{
						related.Add(part);
					}
				}
				mimeFormatted = mime.Headers.Contains(HeaderId.MimeVersion);
				bodyChanged = false;
			}
		}
	}
}
