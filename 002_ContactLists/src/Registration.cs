/*
 * Holds the public CanSave flag and shows the free version's messages for the save and
 * list-creation limits.
 */
using System.Windows.Forms;

namespace ContactLists
{
	public class Registration
	{
		public bool CanSave = false;

		public void YouCantSaveMessage()
		{
			Common.Dialogs.Information("You can't save more emails in the free version");
		}

		public void YouCantCreateList()
		{
			Common.Dialogs.Information("You can't create more lists in the free version");
		}
	}
}
