// Stands in for DevExpress BarDockControls (not served): the dock controls of a bar manager, added top, bottom, left, right as the designer writes them.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
	public class BarDockControls : IEnumerable
	{
		private static readonly DockStyle[] edges = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
		private ArrayList controls = new ArrayList();

		public void Add(BarDockControl control)
		{
			control.Dock = edges[controls.Count % edges.Length];
			controls.Add(control);
		}

		public IEnumerator GetEnumerator()
		{
			return controls.GetEnumerator();
		}
	}
}
