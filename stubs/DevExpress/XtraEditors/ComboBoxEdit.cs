// Stands in for DevExpress ComboBoxEdit (not served): a ComboBox whose items and style are set through its repository item.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class ComboBoxEdit : ComboBox
	{
		private RepositoryItemComboBox properties;

		public ComboBoxEdit()
		{
			properties = new RepositoryItemComboBox(this);
		}

		public RepositoryItemComboBox Properties
		{
			get { return properties; }
		}
	}
}
