/*
 * Imports contacts from a Windows Address Book file into a new or existing contact list through a
 * three-step wizard. Open sets up a WAB data source that maps the Email and Name columns, then
 * shows the dialog. Do handles Open, Next and Prev for whichever tab is current: choose the file,
 * choose the list, then run an Importer. The Importer's Started, Progress and Completed events
 * update the progress box. On completion, label and button changes go through Invoke and the
 * collected log is saved. The import field and the IfIsThreadStared flag let Cancel or closing the
 * form cancel an import that is running.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using DataConversion;
using ContactLists.Properties;

namespace ContactLists.Import.WAB
{
	public class WABImportWizard : Common.WizardBase
	{
		private System.ComponentModel.Container components = null;
		private DataConversion.DataSource source;
		private List list;
		/// <summary>
		/// True once import.Start has been called; CloseThread cancels only while this is set.
		/// </summary>
		private bool IfIsThreadStared;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private System.Windows.Forms.RadioButton FindRadio;
		private System.Windows.Forms.RadioButton CurrentRadio;
		public System.Windows.Forms.TextBox textBoxFileName;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private ToBox toBox;
		private System.Windows.Forms.Label labelContactsInfo;
		private ProgressBox progressBox;
		private DevExpress.XtraEditors.SimpleButton FindBtn;

		private Importer import;
		private ListsManager ListManager;
		/// <summary>
		/// Counts Progress events since import_Started reset it to 0.
		/// </summary>
		private int value;
		/// <summary>
		/// Log text for one import run, written to StaticLists.Log when the import completes.
		/// </summary>
		private StringBuilder Log;

		public WABImportWizard()
		{
			InitializeComponent();
			tabsHelper = new Common.TabsHelper( this, xtraTabControl, panel);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WABImportWizard));
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.FindBtn = new DevExpress.XtraEditors.SimpleButton();
            this.FindRadio = new System.Windows.Forms.RadioButton();
            this.CurrentRadio = new System.Windows.Forms.RadioButton();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.toBox = new ToBox();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.labelContactsInfo = new System.Windows.Forms.Label();
            this.progressBox = new ProgressBox();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.SuspendLayout();

            resources.ApplyResources(this.labelStep, "labelStep");

            resources.ApplyResources(this.panel, "panel");

            resources.ApplyResources(this.labelDescription, "labelDescription");

            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            resources.ApplyResources(this.buttonNext, "buttonNext");

            resources.ApplyResources(this.buttonPrev, "buttonPrev");

            resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3});

            resources.ApplyResources(this.panelButtons, "panelButtons");

            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            this.xtraTabPage1.Controls.Add(this.FindBtn);
            this.xtraTabPage1.Controls.Add(this.FindRadio);
            this.xtraTabPage1.Controls.Add(this.CurrentRadio);
            this.xtraTabPage1.Controls.Add(this.textBoxFileName);
            this.xtraTabPage1.Name = "xtraTabPage1";

            resources.ApplyResources(this.FindBtn, "FindBtn");
            this.FindBtn.Name = "FindBtn";
            this.FindBtn.Click += new System.EventHandler(this.FindBtn_Click);

            resources.ApplyResources(this.FindRadio, "FindRadio");
            this.FindRadio.Name = "FindRadio";

            resources.ApplyResources(this.CurrentRadio, "CurrentRadio");
            this.CurrentRadio.Checked = true;
            this.CurrentRadio.Name = "CurrentRadio";
            this.CurrentRadio.TabStop = true;
            this.CurrentRadio.CheckedChanged += new System.EventHandler(this.CurrentRadio_CheckedChanged);

            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.TextChanged += new System.EventHandler(this.FileName_TextChanged);

            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            this.xtraTabPage2.Controls.Add(this.toBox);
            this.xtraTabPage2.Name = "xtraTabPage2";

            resources.ApplyResources(this.toBox, "toBox");
            this.toBox.Name = "toBox";

            resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
            this.xtraTabPage3.Controls.Add(this.labelContactsInfo);
            this.xtraTabPage3.Controls.Add(this.progressBox);
            this.xtraTabPage3.Name = "xtraTabPage3";

            resources.ApplyResources(this.labelContactsInfo, "labelContactsInfo");
            this.labelContactsInfo.Name = "labelContactsInfo";

            resources.ApplyResources(this.progressBox, "progressBox");
            this.progressBox.Maximum = 100;
            this.progressBox.MaximumTS = 100;
            this.progressBox.Name = "progressBox";
            this.progressBox.StatusTS = "Progress";
            this.progressBox.Value = 0;
            this.progressBox.ValueTS = 0;

            this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.Name = "WABImportWizard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WABImportWizard_FormClosed);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage3.PerformLayout();
            this.ResumeLayout(false);

		}

		public DialogResult Open( ListsManager ListManager)
		{
			this.ListManager = ListManager;
			source = new DataSource();
			source.dsFormat = DataSourceFormat.WAB;
			source.ColumnsMapping.Add("Email", "Email");
			source.ColumnsMapping.Add("Name", "Name");

			// Go runs before ShowDialog so the first step's Open setup is done before the form
			// appears.
			Go( "ImportWAB"); 
			return ShowDialog();
		}

		protected override void Do( Common.WizardBase.ActionType actionType)
		{
			try
			{
				if( tabsHelper.curTabName == "ImportWAB")
				{
					switch( actionType)
					{
						case ActionType.Open:
							// Setting Checked raises CheckedChanged only when the value changes,
							// so the handler is called directly to load the registry path in every
							// case.
							CurrentRadio.Checked = true;
							CurrentRadio_CheckedChanged(CurrentRadio, EventArgs.Empty);
							labelStep.Text=ContactLists.Properties.messages.Select_An_Address_book;
							labelDescription.Text="";
							buttonPrev.Enabled=false;
							break;
						case ActionType.Next:
							// This path is the file that import_Started later opens to count
							// entries.
							source.Name = textBoxFileName.Text;
							Go( "SelectList"); 
							break;
					}
				}
				else if( tabsHelper.curTabName == "SelectList")
				{
					switch( actionType)
					{
						case ActionType.Open:
							labelStep.Text = ContactLists.ToBox.WizardStepName;
							labelDescription.Text = ContactLists.ToBox.WizardStepDescription;
							buttonPrev.Enabled=true;
							toBox.Open(ListsManager.Lists, ListManager.SelectedListName);
							break;
						case ActionType.Next:
							// An empty list name shows a warning and keeps the wizard on this
							// step.
							if(toBox.ListName.Length==0)
							{
								Common.Dialogs.ThreadSafeWarning(this, ContactLists.Properties.messages.Please_enter_list_name);
								return;
							}
							// A new list is created and added to ListsManager.Lists; otherwise the
							// existing list is looked up by its name.
							if(toBox.NewList)
							{
								list = new List(toBox.ListName,"");
								ListsManager.Lists.Add( list, false);
							}
							else
							{
								list = ListsManager.Lists[toBox.ListName];
							}
							list.LoadFirstRecords(false);
							source.ListName = toBox.ListName;
							ListManager.SelectedList = list;
							Go( "Progress");
							break;
						case ActionType.Prev:
							Go("ImportWAB");
							break;
					}
				}
				else if (tabsHelper.curTabName == "Progress")
				{
					switch( actionType)
					{
						case ActionType.Open:
							// Each entry to this step builds a fresh Importer and log, so the flag
							// is reset first and the Start below runs.
							IfIsThreadStared = false;
							Log = new StringBuilder();
							import =  new Importer(source);
							import.Progress += new EventHandler(import_Progress);
							import.Started += new EventHandler(import_Started);
							import.Completed += new EventHandler(import_Completed);
							labelStep.Text = ContactLists.Properties.messages.Importing;
							labelDescription.Text = ContactLists.Properties.messages.Only_valid_email_addresses_will_be_imported;
							buttonNext.Text = Common.WizardBase.FinishText;
							// Next stays disabled until import_Completed re-enables it through
							// EnableButtonNext.
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
							if (IfIsThreadStared == false)
							{
								import.Start();
								IfIsThreadStared = true;
							}
							break;
						case ActionType.Next:
							list.cleanCount=false;
							this.DialogResult= DialogResult.OK;
							this.Close();
							break;
						case ActionType.Prev:
							Go("SelectList");
							break;
					}
				}
			}
			catch(Exception exc)
			{
				// Errors from any step are reported here and are not rethrown.
				Common.ExMgr.Error(exc);
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// FormClosed also calls CloseThread, but the flag is already false by then, so Cancel
			// runs once.
			CloseThread();
			this.Close();
		}

		private void CurrentRadio_CheckedChanged(object sender, EventArgs e)
		{
			string WABFileName="";

			try
			{
				Microsoft.Win32.RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser;
				Microsoft.Win32.RegistryKey subKey = 
					userKey.OpenSubKey(@"Software\Microsoft\WAB\WAB4\Wab File Name");

				// If the key is missing, OpenSubKey returns null and this line throws; the catch
				// alerts and the file name stays empty.
				WABFileName = (string)subKey.GetValue("");

				userKey.Close();
				subKey.Close();
			}
			catch(Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}

			// CheckedChanged fires on both check and uncheck, so choosing the other option also
			// refills the registry path but makes it editable.
			textBoxFileName.Enabled = !CurrentRadio.Checked;
			textBoxFileName.Text = WABFileName;
			FindBtn.Enabled = !CurrentRadio.Checked;
		}

		private void FindBtn_Click(object sender, EventArgs e)
		{
			OpenFileDialog FindDlg = new OpenFileDialog();
			FindDlg.Filter = "Windows Address Books (*.wab)|*.wab";
			FindDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.OnFileOk);
			FindDlg.ShowDialog(this);
		}

		public void OnFileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Setting the text raises TextChanged, which enables Next.
			textBoxFileName.Text = ((OpenFileDialog)sender).FileName;
		}


		private void FileName_TextChanged(object sender, EventArgs e)
		{
			// Trim never returns null, so only an empty or whitespace-only name disables Next.
			if (textBoxFileName.Text.Trim() != null && textBoxFileName.Text.Trim().Length==0)
			{
				buttonNext.Enabled = false;
			}
			else
			{
				buttonNext.Enabled = true;
			}
		}

		#region Import events

		private void import_Progress(object sender, EventArgs e)
		{
			// Pre-increment makes the first Progress event show 1 of the maximum.
			progressBox.ValueTS = ++value;
		}

		private void import_Started(object sender, EventArgs e)
		{
			WABHelper.WABAccess wab = new WABHelper.WABAccess();

			wab.Open(source.Name);
			// The file is opened only to size the bar; for example, 250 entries give a maximum of
			// 250.
			progressBox.MaximumTS = (int)wab.Count;
			progressBox.ValueTS = value = 0;
			progressBox.StatusTS = ContactLists.Properties.messages.Importing;

			Log.Append("Import from windows address book\r\n");
		}

		private void import_Completed(object sender, EventArgs e)
		{
			progressBox.StatusTS = ContactLists.Properties.messages.Import_completed;
			// Counts imported contacts as total entries minus bad emails; for example, 250 - 12 =
			// 238.
			int good =  progressBox.MaximumTS - import.BadEmailsCount;

			// Invoke runs SetInfo and EnableButtonNext on the form's UI thread.
			Invoke(new Common.VoidStringDelegate(SetInfo), new object[] {string.Format( "{0} {1}", good, ContactLists.Properties.messages.contacts_have_been_imported)});

			Invoke(new Common.VoidDelegate(this.EnableButtonNext));

			Log.Append("Import finished successfully\r\n");

			StaticLists.Log.ThreadSafeAdd("Lists", "Import", Log.ToString());
			Common.Tools.GarbageCollect();
		}

		private void SetInfo(string text)
		{
			labelContactsInfo.Text = text;
		}

		private void EnableButtonNext()
		{
			buttonNext.Enabled = true;
		}

		#endregion

		private void WABImportWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			CloseThread();
		}

		private void CloseThread()
		{
			try
			{
				// Cancel is called only for a started import, and clearing the flag prevents a
				// second call.
				if (IfIsThreadStared == true && import != null)
				{
					import.Cancel();
					IfIsThreadStared = false;
				}
			}
			catch(Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}
		}
	}

}
