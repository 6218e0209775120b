using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// What the host program hands to the Common code: its main window and the sending results.
	/// </summary>
	public class StaticCommon
	{
		public static Form MainForm;
		public static SendingResults SendingResults;
	}
}
