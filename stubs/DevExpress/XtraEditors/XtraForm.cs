// Stands in for DevExpress XtraForm (not served): a Form with an appearance that can set its font.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form
	{
		private AppearanceObject appearance;

		public XtraForm()
		{
			appearance = new AppearanceObject(this);
		}

		public AppearanceObject Appearance
		{
			get { return appearance; }
		}
	}
}
