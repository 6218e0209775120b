// Stands in for DevExpress LinkPersistInfo (not served): an item to link, and whether a group begins with it.
namespace DevExpress.XtraBars
{
	public class LinkPersistInfo
	{
		internal BarItem Item;
		internal bool BeginGroup;

		public LinkPersistInfo(BarItem item)
			: this(item, false)
		{
		}

		public LinkPersistInfo(BarItem item, bool beginGroup)
		{
			Item = item;
			BeginGroup = beginGroup;
		}
	}
}
