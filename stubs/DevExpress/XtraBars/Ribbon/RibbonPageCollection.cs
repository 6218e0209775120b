// Stands in for DevExpress RibbonPageCollection (not served): the pages of a ribbon.
using System.Collections;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPageCollection
	{
		private RibbonControl ribbon;
		private ArrayList pages = new ArrayList();

		internal RibbonPageCollection(RibbonControl ribbon)
		{
			this.ribbon = ribbon;
		}

		public void AddRange(RibbonPage[] pages)
		{
			foreach (RibbonPage page in pages)
			{
				this.pages.Add(page);
				page.Ribbon = ribbon;
				foreach (RibbonPageGroup group in page.Groups)
				{
					ribbon.ShowGroup(group);
				}
			}
		}
	}
}
