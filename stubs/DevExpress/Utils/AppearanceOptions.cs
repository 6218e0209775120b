// Stands in for DevExpress AppearanceOptions (not served): which parts of an appearance are used.
namespace DevExpress.Utils
{
	public class AppearanceOptions
	{
		private AppearanceObject appearance;
		private bool useFont;

		internal AppearanceOptions(AppearanceObject appearance)
		{
			this.appearance = appearance;
		}

		public bool UseFont
		{
			get { return useFont; }
			set
			{
				useFont = value;
				appearance.Apply();
			}
		}
	}
}
