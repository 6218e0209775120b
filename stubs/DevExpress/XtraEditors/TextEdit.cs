// Stands in for DevExpress TextEdit (not served): a TextBox with its repository item.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class TextEdit : TextBox
	{
		private RepositoryItemTextEdit properties = new RepositoryItemTextEdit();

		public RepositoryItemTextEdit Properties
		{
			get { return properties; }
		}
	}
}
