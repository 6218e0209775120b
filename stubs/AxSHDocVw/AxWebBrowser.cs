// Stands in for the Internet Explorer WebBrowser ActiveX control (AxSHDocVw, a renderer): shows the text of the document it was sent to.
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : TextBox, ISupportInitialize
	{
		public AxWebBrowser()
		{
			Multiline = true;
			ReadOnly = true;
			ScrollBars = ScrollBars.Vertical;
		}

		/// <summary>
		/// The saved state of the ActiveX control, which this stand-in has no use for.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Shows the document at URL: a file:/// address shows the text of that file (of an HTML page, its text
		/// without the markup), about:blank shows nothing, and any other address is shown as it is.
		/// </summary>
		public virtual void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			string locationURL = Convert.ToString(URL);
			if (locationURL == "about:blank")
			{
				Text = "";
			}
			else if (locationURL.StartsWith("file:///", StringComparison.OrdinalIgnoreCase))
			{
				Text = ToText(File.ReadAllText(locationURL.Substring("file:///".Length)));
			}
			else
			{
				Text = locationURL;
			}
		}

		private static string ToText(string html)
		{
			string text = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			text = Regex.Replace(text, @"<(br|/p|/div|/tr|/h\d)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			text = Regex.Replace(text, "<[^>]*>", "");
			return WebUtility.HtmlDecode(text).Trim();
		}
	}
}
