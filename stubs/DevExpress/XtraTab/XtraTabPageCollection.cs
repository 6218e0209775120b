// Stands in for DevExpress XtraTabPageCollection (not served): the pages of a tab control.
namespace DevExpress.XtraTab
{
	public class XtraTabPageCollection
	{
		private XtraTabControl tabControl;

		internal XtraTabPageCollection(XtraTabControl tabControl)
		{
			this.tabControl = tabControl;
		}

		public void AddRange(XtraTabPage[] pages)
		{
			((System.Windows.Forms.TabControl)tabControl).TabPages.AddRange(pages);
			tabControl.OnPagesAdded();
		}
	}
}
