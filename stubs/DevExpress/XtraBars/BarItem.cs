// Stands in for DevExpress BarItem (not served): a command that shows as one ToolStrip item for each place it is linked into.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarItem : Component
	{
		private string caption = "";
		private string description = "";
		private string name = "";
		private bool enabled = true;
		private Image glyph;
		private Image largeGlyph;
		private BarItemVisibility visibility = BarItemVisibility.Always;
		internal ArrayList links = new ArrayList();

		public event ItemClickEventHandler ItemClick;

		public string AccessibleDescription { get; set; }

		public string AccessibleName { get; set; }

		public int Id { get; set; }

		public int ImageIndex { get; set; }

		public BarItemPaintStyle PaintStyle { get; set; }

		public string Caption
		{
			get { return caption; }
			set
			{
				caption = value ?? "";
				UpdateLinks();
			}
		}

		/// <summary>
		/// Shown as the tooltip of the item.
		/// </summary>
		public string Description
		{
			get { return description; }
			set
			{
				description = value ?? "";
				UpdateLinks();
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value ?? "";
				UpdateLinks();
			}
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				UpdateLinks();
			}
		}

		public Image Glyph
		{
			get { return glyph; }
			set
			{
				glyph = value;
				UpdateLinks();
			}
		}

		public Image LargeGlyph
		{
			get { return largeGlyph; }
			set
			{
				largeGlyph = value;
				UpdateLinks();
			}
		}

		public BarItemVisibility Visibility
		{
			get { return visibility; }
			set
			{
				visibility = value;
				UpdateLinks();
			}
		}

		internal virtual BarItemLink CreateLink()
		{
			return new BarItemLink(this, new ToolStripMenuItem());
		}

		internal void AddLink(BarItemLink link)
		{
			links.Add(link);
			UpdateLink(link);
		}

		internal void UpdateLinks()
		{
			foreach (BarItemLink link in links)
			{
				UpdateLink(link);
			}
		}

		/// <summary>
		/// Shows the item's state on the link. An item with a glyph but no caption shows its name
		/// without the type prefix, since its art is only a blank placeholder here.
		/// </summary>
		internal virtual void UpdateLink(BarItemLink link)
		{
			ToolStripItem toolItem = link.ToolItem;
			string text = caption;
			if (text.Length == 0 && (glyph != null || largeGlyph != null))
			{
				text = Regex.Replace(name, "^bar[A-Z][a-z]+Item", "");
			}
			toolItem.Text = text;
			toolItem.ToolTipText = description.Length > 0 ? description : null;
			toolItem.Image = link.Large && largeGlyph != null ? largeGlyph : glyph;
			toolItem.Enabled = enabled;
			toolItem.Available = visibility != BarItemVisibility.Never;
		}

		internal virtual void OnClick(BarItemLink link)
		{
			if (ItemClick != null)
			{
				ItemClick(this, new ItemClickEventArgs(this, link));
			}
		}
	}
}
