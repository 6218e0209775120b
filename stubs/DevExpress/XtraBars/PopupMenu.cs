// Stands in for DevExpress PopupMenu (not served): a menu of item links over a ContextMenuStrip, raising Popup as it opens.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class PopupMenu : PopupControl, ISupportInitialize
	{
		internal ContextMenuStrip Menu = new ContextMenuStrip();
		private BarItemLinkCollection itemLinks;

		public event EventHandler Popup;

		public PopupMenu(IContainer container)
		{
			container.Add(this);
			itemLinks = new BarItemLinkCollection(Menu.Items);
			Menu.Opening += new CancelEventHandler(Menu_Opening);
		}

		public BarManager Manager { get; set; }

		public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }

		public string Name
		{
			get { return Menu.Name; }
			set { Menu.Name = value; }
		}

		public BarItemLinkCollection ItemLinks
		{
			get { return itemLinks; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void Menu_Opening(object sender, CancelEventArgs e)
		{
			if (Popup != null)
			{
				Popup(this, EventArgs.Empty);
			}
		}
	}
}
