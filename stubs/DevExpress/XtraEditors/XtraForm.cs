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

		// Mono's MessageBox leaves its form to the garbage collector, owned by the form it was shown over; once both are
		// dropped, the Form.Dispose(false) of either one's finalizer clears that Owner, which lays this form out on the finalizer
		// thread, where its fonts may be finalized already. An owned form is no child, so its coming or going needs no layout.
		protected override void OnLayout(LayoutEventArgs e)
		{
			if (!(e.AffectedComponent is Form) || e.AffectedComponent == this)
			{
				base.OnLayout(e);
			}
		}
	}
}
