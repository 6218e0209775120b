// Stands in for DevExpress RepositoryItemComboBox (not served): the items and style of a combo box editor.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemComboBox : RepositoryItemTextEdit
	{
		private ComboBox comboBox;
		private ComboBoxItemCollection items;
		private EditorButtonCollection buttons = new EditorButtonCollection();

		internal RepositoryItemComboBox(ComboBox comboBox)
		{
			this.comboBox = comboBox;
			items = new ComboBoxItemCollection(comboBox);
		}

		public EditorButtonCollection Buttons
		{
			get { return buttons; }
		}

		public ComboBoxItemCollection Items
		{
			get { return items; }
		}

		/// <summary>
		/// DisableTextEditor lets the user only pick one of the items.
		/// </summary>
		public TextEditStyles TextEditStyle
		{
			get { return comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
			set { comboBox.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}
	}
}
