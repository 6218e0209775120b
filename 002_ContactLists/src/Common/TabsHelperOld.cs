using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Shows the pages of a wizard's tab control one at a time: the tab headers are moved out of
	/// sight above the panel that holds the control, and Go selects a page by its Text.
	/// </summary>
	public class TabsHelperOld
	{
		public string curTabName;
		private TabControl tabControl;
		private Panel panel;

		public TabsHelperOld(Form form, TabControl tabControl, Panel panel)
		{
			this.tabControl = tabControl;
			this.panel = panel;
			form.Load += new EventHandler(form_Load);
		}

		private void form_Load(object sender, EventArgs e)
		{
			// The page area is known once the control has its handle. It is made to cover the
			// panel exactly, and anchoring keeps it so when the panel is resized.
			Rectangle page = tabControl.DisplayRectangle;
			tabControl.Dock = DockStyle.None;
			tabControl.Bounds = new Rectangle(-page.X, -page.Y,
				panel.ClientSize.Width + tabControl.Width - page.Width,
				panel.ClientSize.Height + tabControl.Height - page.Height);
			tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		}

		/// <summary>
		/// Selects the page whose Text is tabName; it becomes curTabName.
		/// </summary>
		public void Go(string tabName)
		{
			foreach (TabPage page in tabControl.TabPages)
			{
				if (page.Text == tabName)
				{
					tabControl.SelectedTab = page;
					curTabName = tabName;
					return;
				}
			}
			throw new ArgumentException("The wizard has no page " + tabName);
		}
	}
}
