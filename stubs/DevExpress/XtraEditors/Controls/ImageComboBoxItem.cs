// Stands in for DevExpress ImageComboBoxItem (not served): a value with the description that shows it (the image is left out).
namespace DevExpress.XtraEditors.Controls
{
	public class ImageComboBoxItem
	{
		internal string Description;
		internal object Value;

		public ImageComboBoxItem(string description, object value, int imageIndex)
		{
			Description = description;
			Value = value;
		}
	}
}
