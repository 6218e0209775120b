// Stands in for DevExpress RepositoryItemImageComboBox (not served): maps a grid cell's value to the description of its item.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemImageComboBox : RepositoryItem
	{
		private ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();

		public object SmallImages { get; set; }

		public ImageComboBoxItemCollection Items
		{
			get { return items; }
		}

		/// <summary>
		/// The description of the item holding value, or value itself when no item does.
		/// </summary>
		internal object GetDisplayText(object value)
		{
			foreach (ImageComboBoxItem item in items)
			{
				if (System.Convert.ToString(item.Value) == System.Convert.ToString(value))
				{
					return item.Description;
				}
			}
			return value;
		}
	}
}
