/*
 * Runs a three-step import of Outlook contacts: Contacts, then SelectList, then Progress, each
 * step a tab of that name. Do dispatches on the current tab name and the action. The Open case of
 * a step fills in its labels and buttons, and the Next case checks the input before going on. The
 * target list is stored in the list field on leaving SelectList, and Import reads the checks set
 * on the first tab, so the steps must run in this order.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Common;
using ContactLists.Properties;

namespace ContactLists.Import.Outlook
{
	/// <summary>
	/// Imports contacts from the address lists of Microsoft Outlook: OutlookContactsBox shows them all, each
	/// with a check box, and the checked ones with a valid address go into the chosen list.
	/// </summary>
	public class ImportOutlookWizard : WizardBase
	{
		/// <summary>
		/// Instance passed to Open, separate from the static ListsManager.Lists that holds the
		/// lists; the chosen target becomes its SelectedList.
		/// </summary>
		private ListsManager ListManager;
		/// <summary>
		/// Target list, set when SelectList is left and filled by Import.
		/// </summary>
		private List list;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private OutlookContactsBox outlookContactsBox;
		private ToBox toBox;
		private ProgressBox progressBox;
		private Label labelContactsInfo;

		public ImportOutlookWizard()
		{
			InitializeComponent();
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.outlookContactsBox = new OutlookContactsBox();
			this.toBox = new ToBox();
			this.progressBox = new ProgressBox();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.xtraTabPage1,
			this.xtraTabPage2,
			this.xtraTabPage3});
			this.xtraTabPage1.Controls.Add(this.outlookContactsBox);
			this.xtraTabPage1.Text = "Contacts";
			this.xtraTabPage2.Controls.Add(this.toBox);
			this.xtraTabPage2.Text = "SelectList";
			this.xtraTabPage3.Controls.Add(this.labelContactsInfo);
			this.xtraTabPage3.Controls.Add(this.progressBox);
			this.xtraTabPage3.Text = "Progress";
			// 
			// outlookContactsBox
			// 
			this.outlookContactsBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outlookContactsBox.Name = "outlookContactsBox";
			this.outlookContactsBox.listView.CheckBoxes = true;
			// 
			// toBox
			// 
			this.toBox.Location = new System.Drawing.Point(12, 12);
			this.toBox.Name = "toBox";
			this.toBox.Size = new System.Drawing.Size(400, 90);
			// 
			// labelContactsInfo
			// 
			this.labelContactsInfo.Location = new System.Drawing.Point(12, 12);
			this.labelContactsInfo.Name = "labelContactsInfo";
			this.labelContactsInfo.Size = new System.Drawing.Size(468, 32);
			// 
			// progressBox
			// 
			this.progressBox.Location = new System.Drawing.Point(12, 52);
			this.progressBox.Name = "progressBox";
			this.progressBox.Size = new System.Drawing.Size(468, 80);
			// 
			// ImportOutlookWizard
			// 
			this.ClientSize = new System.Drawing.Size(500, 380);
			this.Name = "ImportOutlookWizard";
			this.Text = "Import from Outlook";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			Go("Contacts");
			return ShowDialog(StaticLists.MainForm);
		}

		protected override void Do(ActionType actionType)
		{
			try
			{
				if (tabsHelper.curTabName == "Contacts")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = messages.Select_importing_items;
							labelDescription.Text = messages.During_import_process_all_specified_addresses_from_Outlook_will_be_inserted_in_selected_address_list_;
							buttonPrev.Enabled = false;
							outlookContactsBox.Bind();
							// Every contact starts checked, so Next goes on unless the user clears
							// them all.
							foreach (ListViewItem item in outlookContactsBox.listView.Items)
								item.Checked = true;
							break;
						case ActionType.Next:
							if (outlookContactsBox.listView.CheckedItems.Count == 0)
							{
								Dialogs.ThreadSafeWarning(this, messages.You_must_choose_at_least_one_contact);
								return;
							}
							Go("SelectList");
							break;
					}
					return;
				}
				if (tabsHelper.curTabName == "SelectList")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = ToBox.WizardStepName;
							labelDescription.Text = ToBox.WizardStepDescription;
							buttonPrev.Enabled = true;
							toBox.Open(ListsManager.Lists, ListManager.SelectedListName);
							break;
						case ActionType.Next:
							if (toBox.ListName.Length == 0)
							{
								Dialogs.ThreadSafeWarning(this, messages.Please_enter_list_name);
								return;
							}
							// A new name creates and adds an empty list; otherwise the existing
							// list of that name is looked up.
							if (toBox.NewList)
							{
								list = new List(toBox.ListName, "");
								ListsManager.Lists.Add(list, false);
							}
							else
							{
								list = ListsManager.Lists[toBox.ListName];
							}
							list.LoadFirstRecords(false);
							// The target becomes the selected list before the import runs.
							ListManager.SelectedList = list;
							Go("Progress");
							break;
						case ActionType.Prev:
							Go("Contacts");
							break;
					}
					return;
				}
				if (tabsHelper.curTabName == "Progress")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = messages.Importing;
							labelDescription.Text = messages.Only_valid_email_addresses_will_be_imported;
							buttonNext.Text = FinishText;
							buttonPrev.Enabled = false;
							// The import runs as soon as the Progress step opens; the following
							// Next only closes with OK.
							Import();
							break;
						case ActionType.Next:
							list.cleanCount = false;
							DialogResult = DialogResult.OK;
							Close();
							break;
					}
				}
			}
			catch (Exception e)
			{
				// An exception in any step goes to ExMgr.Error, and the wizard stays on its
				// current step.
				ExMgr.Error(e);
			}
		}

		/// <summary>
		/// Adds the checked contacts whose address is valid to the list.
		/// </summary>
		private void Import()
		{
			StringBuilder log = new StringBuilder("Import from Outlook\r\n");
			// The bar counts every checked contact, valid or not: with 5 checked and 2 bad
			// addresses it ends at 5 of 5, while the label reports 3 imported.
			progressBox.Maximum = outlookContactsBox.listView.CheckedItems.Count;
			progressBox.StatusTS = messages.Importing;
			int count = 0, done = 0;
			foreach (ListViewItem item in outlookContactsBox.listView.CheckedItems)
			{
				string email;
				// The second column holds the address, and the row text becomes the name; the
				// address stored is the one ValidateEmail returns.
				if (EmailTools.ValidateEmail(item.SubItems[1].Text, out email))
				{
					Recipient recipient = new Recipient();
					recipient.Name = item.Text;
					recipient.Email = email;
					list.Add(recipient);
					count++;
				}
				progressBox.Value = ++done;
			}
			progressBox.StatusTS = messages.Import_completed;
			labelContactsInfo.Text = string.Format("{0} {1}", count, messages.contacts_have_been_imported);
			log.Append("Import finished successfully\r\n");
			StaticLists.Log.ThreadSafeAdd("Lists", "Import", log.ToString());
		}
	}
}
