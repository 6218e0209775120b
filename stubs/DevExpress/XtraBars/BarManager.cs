// Stands in for DevExpress BarManager (not served): owns the bars of a form and puts each in the dock control of its edge when initialization ends.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarManager : Component, ISupportInitialize
	{
		private Bars bars = new Bars();
		private BarDockControls dockControls = new BarDockControls();
		private BarManagerItemsCollection items = new BarManagerItemsCollection();

		public BarManager(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// These flags are only stored in this stub and nothing reads them, whereas in DevExpress
		/// they control end-user customization.
		/// </summary>
		public bool AllowCustomization { get; set; }

		public bool AllowMoveBarOnToolbar { get; set; }

		public bool AllowQuickCustomization { get; set; }

		public Control Form { get; set; }

		public Bar MainMenu { get; set; }

		public int MaxItemId { get; set; }

		public Bars Bars
		{
			get { return bars; }
		}

		public BarDockControls DockControls
		{
			get { return dockControls; }
		}

		public BarManagerItemsCollection Items
		{
			get { return items; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			foreach (Bar bar in bars)
			{
				DockStyle dock = (DockStyle)Enum.Parse(typeof(DockStyle), bar.DockStyle.ToString());
				foreach (BarDockControl dockControl in dockControls)
				{
					if (dockControl.Dock == dock)
					{
						bar.Strip.Dock = dock;
						dockControl.Controls.Add(bar.Strip);
						break;
					}
				}
			}
			foreach (BarDockControl dockControl in dockControls)
			{
				dockControl.FitBars();
			}
		}
	}
}
