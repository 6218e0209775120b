using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// TabsHelperOld for the XtraTabControl of WizardBase.
	/// </summary>
	public class TabsHelper : TabsHelperOld
	{
		public TabsHelper(Form form, DevExpress.XtraTab.XtraTabControl tabControl, Panel panel)
			: base(form, tabControl, panel)
		{
		}
	}
}
