using System;
using System.Text.RegularExpressions;

namespace Common
{
	/// <summary>
	/// One column of a grid: its field Name, the Caption shown for it and whether it is Visible.
	/// </summary>
	[Serializable]
	public class ColumnViewInfo
	{
		public string Caption;
		public string Name;
		public bool Visible;

		public ColumnViewInfo(string name, bool visible)
		{
			Name = name;
			// "SubscriptionStatus" is shown as "Subscription Status", "SMTPServer" as "SMTP Server".
			Caption = Regex.Replace(name, "(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
			Visible = visible;
		}
	}
}
