// Stands in for DevExpress XtraTabControl (not served): a TabControl that raises SelectedPageChanged with the page shown.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	public class XtraTabControl : TabControl, ISupportInitialize
	{
		private XtraTabPageCollection tabPages;
		private XtraTabPage pendingPage;

		public event TabPageChangedEventHandler SelectedPageChanged;

		public XtraTabControl()
		{
			tabPages = new XtraTabPageCollection(this);
		}

		public object Images { get; set; }

		public new XtraTabPageCollection TabPages
		{
			get { return tabPages; }
		}

		/// <summary>
		/// A page set before it is added is selected once it is added.
		/// </summary>
		public XtraTabPage SelectedTabPage
		{
			get { return SelectedTab as XtraTabPage; }
			set
			{
				pendingPage = value;
				if (base.TabPages.Contains(value))
				{
					SelectedTab = value;
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		internal void OnPagesAdded()
		{
			if (pendingPage != null && base.TabPages.Contains(pendingPage))
			{
				SelectedTab = pendingPage;
				pendingPage = null;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedPageChanged != null)
			{
				SelectedPageChanged(this, new TabPageChangedEventArgs(null, SelectedTabPage));
			}
		}
	}
}
