// Stands in for DevExpress UserLookAndFeel (not served): keeps the chosen style and skin name; skins are names only, nothing is repainted.
namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		private static UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
		private string skinName = "";

		public static UserLookAndFeel Default
		{
			get { return defaultLookAndFeel; }
		}

		public bool UseWindowsXPTheme { get; set; }

		public LookAndFeelStyle Style { get; set; }

		public string SkinName
		{
			get { return skinName; }
			set { skinName = value ?? ""; }
		}

		public string ActiveSkinName
		{
			get { return skinName; }
		}
	}
}
