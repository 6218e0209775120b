// Stands in for DevExpress LinksInfo (not served): the designer's list of links, added to the owner's item links.
namespace DevExpress.XtraBars
{
	public class LinksInfo
	{
		private BarItemLinkCollection itemLinks;

		internal LinksInfo(BarItemLinkCollection itemLinks)
		{
			this.itemLinks = itemLinks;
		}

		public void AddRange(LinkPersistInfo[] links)
		{
			foreach (LinkPersistInfo info in links)
			{
				itemLinks.Add(info.Item, info.BeginGroup);
			}
		}
	}
}
