// Stands in for DevExpress AppearanceObject (not served): a font that is given to its control once its options say to use it.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public class AppearanceObject
	{
		private Control owner;
		private Font font;
		private AppearanceOptions options;

		internal AppearanceObject(Control owner)
		{
			this.owner = owner;
			options = new AppearanceOptions(this);
		}

		public Font Font
		{
			get { return font; }
			set
			{
				font = value;
				Apply();
			}
		}

		public AppearanceOptions Options
		{
			get { return options; }
		}

		internal void Apply()
		{
			if (options.UseFont && font != null)
			{
				owner.Font = font;
			}
		}
	}
}
