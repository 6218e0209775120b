/*
 * Starts the text export wizard for one list, either directly through Open or, through ShowDialog,
 * after the user confirms a file in a save dialog. Both paths pass the same list and ListsManager
 * to TextExportWizard.Open.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Common;
using ContactLists.Export;
using ContactLists.Export.Excel;
using ContactLists.Export.Db;
using ContactLists.Export.Text;

namespace ContactLists
{
	public class ExportTxtList
	{
		IWin32Window mainform;
		List list;
		ItemTypeEnum ItemType;
		ListsManager ListManager;

		public ExportTxtList(List list, ItemTypeEnum ItemType, ListsManager ListManager)
		{
			this.ListManager = ListManager;
			this.list = list;
			this.ItemType = ItemType;
		}

		public void Open()
		{
			ContactLists.Export.Text.TextExportWizard wiz = new TextExportWizard();
            wiz.Open(this.list, this.ListManager);
		}
		public void ShowDialog(IWin32Window mainform)
		{
			this.mainform = mainform;
			SaveFileDialog Dialog = new SaveFileDialog();		
			Dialog.Title = "Save items";
			Dialog.CheckFileExists = false;
			Dialog.Filter = std.TextFilesFilterExt;
			// Cancelling the save dialog skips the wizard entirely.
			if(Dialog.ShowDialog(mainform) == DialogResult.OK)
			{
				TextExportWizard wiz = new TextExportWizard();
                wiz.Open(this.list, this.ListManager);
			}
		}
	}
}
