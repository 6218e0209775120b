/*
 * Shared constant texts: a confirmation question and an open-file filter for .txt and .csv files.
 */
namespace Common
{
	/// <summary>
	/// Standard texts.
	/// </summary>
	public class std
	{
		public const string AreYouSure = "Are you sure?";
		public const string TextFilesFilterExt = "Text files (*.txt;*.csv)|*.txt;*.csv|All files (*.*)|*.*";
	}
}
