// Stands in for DevExpress BarItemLinkCollection (not served): the links of a bar, menu or ribbon group, kept in step with the ToolStrip items that show them.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarItemLinkCollection : IEnumerable
	{
		private ArrayList links = new ArrayList();
		private ToolStripItemCollection target;
		private ToolStripItem marker;
		internal ToolStripItemAlignment Alignment = ToolStripItemAlignment.Left;
		internal bool Large;

		/// <summary>
		/// Links kept until Attach gives them a place to show.
		/// </summary>
		internal BarItemLinkCollection()
		{
		}

		internal BarItemLinkCollection(ToolStripItemCollection target)
		{
			this.target = target;
		}

		public BarItemLink Add(BarItem item)
		{
			return Add(item, false);
		}

		/// <summary>
		/// With beginGroup, a separator goes before the link unless it is the first one.
		/// </summary>
		public BarItemLink Add(BarItem item, bool beginGroup)
		{
			BarItemLink link = item.CreateLink();
			link.Large = Large;
			if (beginGroup && links.Count > 0)
			{
				link.Separator = new ToolStripSeparator();
			}
			links.Add(link);
			item.AddLink(link);
			if (target != null)
			{
				Show(link);
			}
			return link;
		}

		public void Clear()
		{
			foreach (BarItemLink link in links)
			{
				link.Item.links.Remove(link);
				if (target != null)
				{
					target.Remove(link.ToolItem);
					if (link.Separator != null)
					{
						target.Remove(link.Separator);
					}
				}
			}
			links.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return links.GetEnumerator();
		}

		/// <summary>
		/// Shows the links among target's items, before marker (or at the end when it is null).
		/// </summary>
		internal void Attach(ToolStripItemCollection target, ToolStripItem marker)
		{
			this.target = target;
			this.marker = marker;
			foreach (BarItemLink link in links)
			{
				Show(link);
			}
		}

		private void Show(BarItemLink link)
		{
			if (link.Separator != null)
			{
				Insert(link.Separator);
			}
			link.ToolItem.Alignment = Alignment;
			Insert(link.ToolItem);
		}

		private void Insert(ToolStripItem toolItem)
		{
			int index = marker == null ? target.Count : target.IndexOf(marker);
			target.Insert(index, toolItem);
		}
	}
}
