// Stands in for DevExpress Bars (not served): the bars of a bar manager.
using System.Collections;

namespace DevExpress.XtraBars
{
	public class Bars : IEnumerable
	{
		private ArrayList bars = new ArrayList();

		public void AddRange(Bar[] bars)
		{
			this.bars.AddRange(bars);
		}

		public IEnumerator GetEnumerator()
		{
			return bars.GetEnumerator();
		}
	}
}
