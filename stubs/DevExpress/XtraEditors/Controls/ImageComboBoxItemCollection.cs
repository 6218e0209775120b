// Stands in for DevExpress ImageComboBoxItemCollection (not served): the items of an image combo box.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
	public class ImageComboBoxItemCollection : IEnumerable
	{
		private ArrayList items = new ArrayList();

		public void AddRange(ImageComboBoxItem[] items)
		{
			this.items.AddRange(items);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
