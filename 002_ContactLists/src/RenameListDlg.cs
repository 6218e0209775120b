using System.Windows.Forms;

namespace ContactLists
{
	/// <summary>
	/// Asks for a list's new name alone, with the checks of NewListDlg.
	/// </summary>
	public class RenameListDlg : NewListDlg
	{
		public string ListNewName;

		public RenameListDlg()
		{
			editTitle = "Rename List";
			labelComments.Visible = false;
			textBoxComments.Visible = false;
		}

		public DialogResult Open(List list)
		{
			Lists = list.Parent.GetListNamesWithRecycle();
			DialogResult result = Edit(list, null);
			ListNewName = ListName;
			return result;
		}
	}
}
