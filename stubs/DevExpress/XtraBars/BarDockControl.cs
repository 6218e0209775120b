// Stands in for DevExpress BarDockControl (not served): the strip along one edge of a form that holds the bars docked there.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarDockControl : Control
	{
		/// <summary>
		/// Makes the control as thick as the bars it holds: none left it empty and flat.
		/// </summary>
		internal void FitBars()
		{
			bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
			int size = 0;
			foreach (Control bar in Controls)
			{
				size += vertical ? bar.PreferredSize.Width : bar.Height;
			}
			if (vertical)
			{
				Width = size;
			}
			else
			{
				Height = size;
			}
		}

		/// <summary>
		/// A bar grows or shrinks by a row as its items wrap to the control's width, and the control with it.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.SizeChanged += new EventHandler(Bar_SizeChanged);
		}

		private void Bar_SizeChanged(object sender, EventArgs e)
		{
			FitBars();
		}
	}
}
