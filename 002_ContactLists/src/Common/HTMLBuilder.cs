using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Common
{
	/// <summary>
	/// Saves an editor's page into a folder as Message.htm. Each local picture the page shows is
	/// copied beside it and the page points at the copy, so the folder holds all the page needs;
	/// pictures from web servers stay where they are. The document is left with the saved page and
	/// with the folder as its base.
	/// </summary>
	public class HTMLBuilder
	{
		public const string FileName = "Message.htm";

		private static Regex regexScript = new Regex(@"<script\b.*?</script\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		public static Regex regexSource = new Regex(@"((?:src|background)\s*=\s*[""']?)([^""'\s>]+)", RegexOptions.IgnoreCase);

		private string dirName;
		private HtmlEditorDocument document;
		private bool deleteScript;

		public HTMLBuilder(string dirName, HtmlEditorDocument document, bool deleteScript)
		{
			this.dirName = dirName;
			this.document = document;
			this.deleteScript = deleteScript;
		}

		public void SaveSource()
		{
			string html = document.Html;
			if (deleteScript)
				html = regexScript.Replace(html, "");
			html = regexSource.Replace(html, new MatchEvaluator(CopySource));
			File.WriteAllText(dirName + "\\" + FileName, html);
			document.Html = html;
			document.BaseUrl = dirName + "\\";
		}

		/// <summary>
		/// A source that is no local file, or can't be read, stays as it is.
		/// </summary>
		private string CopySource(Match match)
		{
			try
			{
				Uri uri = document.BaseUrl == null || document.BaseUrl.Length == 0
					? new Uri(match.Groups[2].Value) : new Uri(new Uri(document.BaseUrl), match.Groups[2].Value);
				if (!uri.IsFile)
					return match.Value;
				string name = Path.GetFileName(uri.LocalPath);
				string copy = new Uri(dirName + "\\" + name).LocalPath;
				if (copy != uri.LocalPath)
					File.Copy(uri.LocalPath, copy, true);
				return match.Groups[1].Value + name;
			}
			catch (Exception)
			{
				return match.Value;
			}
		}
	}
}
