namespace Common
{
	/// <summary>
	/// What the message editor holds: the page (Html) or the text, the charset, the folder that
	/// the page's relative sources are read from (BaseUrl), and whether the pictures it shows are
	/// put into the message.
	/// </summary>
	public class HtmlEditorDocument
	{
		public string BaseUrl;
		public string Charset;
		public string Html;
		public bool IsHtml;
		public bool LoadResources;
		public string Text;
	}
}
