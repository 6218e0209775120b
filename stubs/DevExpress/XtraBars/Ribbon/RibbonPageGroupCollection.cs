// Stands in for DevExpress RibbonPageGroupCollection (not served): the groups of a ribbon page.
using System.Collections;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPageGroupCollection : IEnumerable
	{
		private RibbonPage page;
		private ArrayList groups = new ArrayList();

		internal RibbonPageGroupCollection(RibbonPage page)
		{
			this.page = page;
		}

		public void AddRange(RibbonPageGroup[] groups)
		{
			foreach (RibbonPageGroup group in groups)
			{
				this.groups.Add(group);
				if (page.Ribbon != null)
				{
					page.Ribbon.ShowGroup(group);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return groups.GetEnumerator();
		}
	}
}
