// Stands in for DevExpress CheckEdit (not served): a CheckBox whose caption is set through its repository item.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class CheckEdit : CheckBox
	{
		private RepositoryItemCheckEdit properties;

		public CheckEdit()
		{
			properties = new RepositoryItemCheckEdit(this);
		}

		public RepositoryItemCheckEdit Properties
		{
			get { return properties; }
		}
	}
}
