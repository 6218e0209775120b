// Stands in for DevExpress RibbonForm (not served): a form whose main menu is its ribbon.
namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonForm : DevExpress.XtraEditors.XtraForm
	{
		private RibbonControl ribbon;

		public RibbonStatusBar StatusBar { get; set; }

		public RibbonControl Ribbon
		{
			get { return ribbon; }
			set
			{
				ribbon = value;
				MainMenuStrip = value;
			}
		}
	}
}
