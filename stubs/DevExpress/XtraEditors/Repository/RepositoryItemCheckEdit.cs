// Stands in for DevExpress RepositoryItemCheckEdit (not served): the settings of a check editor; its caption is the check box's text.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private CheckBox checkBox;

		internal RepositoryItemCheckEdit(CheckBox checkBox)
		{
			this.checkBox = checkBox;
		}

		public string Caption
		{
			get { return checkBox.Text; }
			set { checkBox.Text = value; }
		}
	}
}
