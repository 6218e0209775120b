// Stands in for DevExpress ComboBoxItemCollection (not served): the items of a combo box editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
	public class ComboBoxItemCollection
	{
		private ComboBox comboBox;

		internal ComboBoxItemCollection(ComboBox comboBox)
		{
			this.comboBox = comboBox;
		}

		public void AddRange(object[] items)
		{
			comboBox.Items.AddRange(items);
		}

		public void Clear()
		{
			comboBox.Items.Clear();
		}
	}
}
