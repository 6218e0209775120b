/*
 * Runs a three-step modal wizard that writes the rows of the selected contact list to a
 * tab-separated text file, with a header row and double-quote text qualifiers. Open stores the
 * list and manager and shows the field tab. The base class then routes each Open, Next and Prev
 * action to Do, which uses the current tab name to collect visible columns, status filters and a
 * file name, and then starts a background thread. That thread runs Export, which calls
 * ExportToText(0) to query, filter and write the rows while updating the progress box, and
 * re-enables the buttons through Invoke when it finishes. Cancel and form closing stop the thread
 * through CloseMainThread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Common;
using System.IO;

namespace ContactLists.Export.Text
{
	/// <summary>
   /// Contact Information Lists Wizard Properties.
   /// </summary>
   public class ExportExcel2Wizard : Common.WizardBase
	{
		#region fields
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set to true just before the export thread starts and cleared only in CloseMainThread
		/// after an abort, so a second close does not abort again.
		/// </summary>
		public  bool execute;
		private  System.Threading.Thread thread;
		public  DataConversion.TextFormat textFormat;
		private ListsManager _listsmanager;
		private DataConversion.DataSource source;
		public string FileName;
		public System.Collections.IEnumerable records;
		public List list;
		/// <summary>
		/// Copied from textFormat when Export starts; ExportToText reads it when limit is 0.
		/// </summary>
		DataConversion.TextFormat SaveListFormat;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		/// <summary>
		/// Counts every row read during the file export, including rows the status filter skips; it
		/// drives both the progress bar and the trial limit check.
		/// </summary>
		private int value;
		/// <summary>
		/// Snapshots of the status check boxes, taken on the UI thread when the Progress tab opens
		/// so the export thread never reads the controls.
		/// </summary>
		private bool good=true, bad=true, unverified=true;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private SelectFieldsBox selectFieldsBox;
		private System.Windows.Forms.GroupBox groupBoxStatus;
		private System.Windows.Forms.CheckBox checkBoxGood;
		private System.Windows.Forms.CheckBox checkBoxUnverified;
		private System.Windows.Forms.CheckBox checkBoxBad;
		private ProgressBox progressBox;
		private DevExpress.XtraEditors.SimpleButton buttonView;
		private string selectText=string.Empty;
		/// <summary>
		/// Names of the visible fields in tableViewInfo order, rebuilt each time Next is pressed on
		/// the field tab; both the header and the data rows use this order.
		/// </summary>
		private string[] Columns;
		private StringWriter previewWriter;
		private StreamWriter fileWriter ;
		/// <summary>
		/// Starts from List.ExportTableViewInfo.Clone() and is replaced by whatever
		/// selectFieldsBox.Save returns.
		/// </summary>
		Common.TableViewInfo tableViewInfo = List.ExportTableViewInfo.Clone();
		#endregion

		#region constructor
		public ExportExcel2Wizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// tabsHelper.curTabName is the value Do switches on to decide which step an action
			// belongs to.
			tabsHelper = new TabsHelper(this, this.xtraTabControl, this.panel);
		}
		#endregion

		#region destructor
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportExcel2Wizard));
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.selectFieldsBox = new ContactLists.SelectFieldsBox();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.groupBoxStatus = new System.Windows.Forms.GroupBox();
			this.checkBoxGood = new System.Windows.Forms.CheckBox();
			this.checkBoxUnverified = new System.Windows.Forms.CheckBox();
			this.checkBoxBad = new System.Windows.Forms.CheckBox();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.buttonView = new DevExpress.XtraEditors.SimpleButton();
			this.progressBox = new ContactLists.ProgressBox();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
			this.xtraTabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			this.groupBoxStatus.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelStep
			// 
			this.labelStep.AccessibleDescription = null;
			this.labelStep.AccessibleName = null;
			resources.ApplyResources(this.labelStep, "labelStep");
			// 
			// panel
			// 
			this.panel.AccessibleDescription = null;
			this.panel.AccessibleName = null;
			resources.ApplyResources(this.panel, "panel");
			this.panel.BackgroundImage = null;
			this.panel.Font = null;
			// 
			// labelDescription
			// 
			this.labelDescription.AccessibleDescription = null;
			this.labelDescription.AccessibleName = null;
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Font = null;
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = null;
			this.buttonCancel.AccessibleName = null;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.BackgroundImage = null;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.AccessibleDescription = null;
			this.buttonNext.AccessibleName = null;
			resources.ApplyResources(this.buttonNext, "buttonNext");
			this.buttonNext.BackgroundImage = null;
			// 
			// buttonPrev
			// 
			this.buttonPrev.AccessibleDescription = null;
			this.buttonPrev.AccessibleName = null;
			resources.ApplyResources(this.buttonPrev, "buttonPrev");
			this.buttonPrev.BackgroundImage = null;
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.AccessibleDescription = null;
			this.xtraTabControl.AccessibleName = null;
			resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
			this.xtraTabControl.BackgroundImage = null;
			this.xtraTabControl.Font = null;
			this.xtraTabControl.Images = null;
			this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
																							this.xtraTabPage1,
																							this.xtraTabPage2,
																							this.xtraTabPage3});
			// 
			// panelButtons
			// 
			this.panelButtons.AccessibleDescription = null;
			this.panelButtons.AccessibleName = null;
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.BackgroundImage = null;
			this.panelButtons.Font = null;
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.AccessibleDescription = null;
			this.xtraTabPage1.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			this.xtraTabPage1.BackgroundImage = null;
			this.xtraTabPage1.Controls.Add(this.selectFieldsBox);
			this.xtraTabPage1.Font = null;
			this.xtraTabPage1.Name = "xtraTabPage1";
			// 
			// selectFieldsBox
			// 
			this.selectFieldsBox.AccessibleDescription = null;
			this.selectFieldsBox.AccessibleName = null;
			resources.ApplyResources(this.selectFieldsBox, "selectFieldsBox");
			this.selectFieldsBox.BackgroundImage = null;
			this.selectFieldsBox.Font = null;
			this.selectFieldsBox.Name = "selectFieldsBox";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.AccessibleDescription = null;
			this.xtraTabPage2.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			this.xtraTabPage2.BackgroundImage = null;
			this.xtraTabPage2.Controls.Add(this.groupBoxStatus);
			this.xtraTabPage2.Font = null;
			this.xtraTabPage2.Name = "xtraTabPage2";
			// 
			// groupBoxStatus
			// 
			this.groupBoxStatus.AccessibleDescription = null;
			this.groupBoxStatus.AccessibleName = null;
			resources.ApplyResources(this.groupBoxStatus, "groupBoxStatus");
			this.groupBoxStatus.BackgroundImage = null;
			this.groupBoxStatus.Controls.Add(this.checkBoxGood);
			this.groupBoxStatus.Controls.Add(this.checkBoxUnverified);
			this.groupBoxStatus.Controls.Add(this.checkBoxBad);
			this.groupBoxStatus.Font = null;
			this.groupBoxStatus.Name = "groupBoxStatus";
			this.groupBoxStatus.TabStop = false;
			// 
			// checkBoxGood
			// 
			this.checkBoxGood.AccessibleDescription = null;
			this.checkBoxGood.AccessibleName = null;
			resources.ApplyResources(this.checkBoxGood, "checkBoxGood");
			this.checkBoxGood.BackgroundImage = null;
			this.checkBoxGood.Checked = true;
			this.checkBoxGood.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGood.Font = null;
			this.checkBoxGood.Name = "checkBoxGood";
			// 
			// checkBoxUnverified
			// 
			this.checkBoxUnverified.AccessibleDescription = null;
			this.checkBoxUnverified.AccessibleName = null;
			resources.ApplyResources(this.checkBoxUnverified, "checkBoxUnverified");
			this.checkBoxUnverified.BackgroundImage = null;
			this.checkBoxUnverified.Checked = true;
			this.checkBoxUnverified.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUnverified.Font = null;
			this.checkBoxUnverified.Name = "checkBoxUnverified";
			// 
			// checkBoxBad
			// 
			this.checkBoxBad.AccessibleDescription = null;
			this.checkBoxBad.AccessibleName = null;
			resources.ApplyResources(this.checkBoxBad, "checkBoxBad");
			this.checkBoxBad.BackgroundImage = null;
			this.checkBoxBad.Checked = true;
			this.checkBoxBad.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxBad.Font = null;
			this.checkBoxBad.Name = "checkBoxBad";
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.AccessibleDescription = null;
			this.xtraTabPage3.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
			this.xtraTabPage3.BackgroundImage = null;
			this.xtraTabPage3.Controls.Add(this.buttonView);
			this.xtraTabPage3.Controls.Add(this.progressBox);
			this.xtraTabPage3.Font = null;
			this.xtraTabPage3.Name = "xtraTabPage3";
			// 
			// buttonView
			// 
			this.buttonView.AccessibleDescription = null;
			this.buttonView.AccessibleName = null;
			resources.ApplyResources(this.buttonView, "buttonView");
			this.buttonView.BackgroundImage = null;
			this.buttonView.Name = "buttonView";
			this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
			// 
			// progressBox
			// 
			this.progressBox.AccessibleDescription = null;
			this.progressBox.AccessibleName = null;
			resources.ApplyResources(this.progressBox, "progressBox");
			this.progressBox.BackgroundImage = null;
			this.progressBox.Maximum = 100;
			this.progressBox.MaximumTS = 100;
			this.progressBox.Name = "progressBox";
			this.progressBox.StatusTS = "Progress";
			this.progressBox.Value = 0;
			this.progressBox.ValueTS = 0;
			// 
			// ExportExcel2Wizard
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "ExportExcel2Wizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportExcel2Wizard_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			this.groupBoxStatus.ResumeLayout(false);
			this.groupBoxStatus.PerformLayout();
			this.xtraTabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region public methods
		public DialogResult Open(List list, ListsManager listManager)
		{
			this.list=list;
			_listsmanager = listManager;
			// The first tab is selected and bound before the dialog is shown; the caller receives
			// the dialog result.
			Go("SelectFields");
			return ShowDialog(StaticLists.MainForm);
		}
		#endregion

		#region private methods
		protected override void Do(Common.WizardBase.ActionType actionType)
		{
			try
			{
				if(tabsHelper.curTabName == "SelectFields")
				{
					switch(actionType)
					{
						case WizardBase.ActionType.Prev:
							break;

						case WizardBase.ActionType.Open:
							labelStep.Text = ContactLists.Properties.messages.Select_Exported_Fields;
							labelDescription.Text = "";
							buttonPrev.Enabled  = false;

							selectFieldsBox.Bind(tableViewInfo);
							break;

						case WizardBase.ActionType.Next:
							// Returning after the warning leaves the wizard on the field tab until
							// at least one field is visible.
							tableViewInfo = selectFieldsBox.Save();
							if(tableViewInfo.VisibleCount == 0)
							{
								Common.Dialogs.Warning(ContactLists.Properties.messages.Please_select_at_least_1_field);
								return;
							}
							// Example: with five fields where only the 2nd and 4th are visible,
							// Columns becomes their two names and j ends at 2, which equals
							// VisibleCount.
							Columns = new string[tableViewInfo.VisibleCount];
							int j=0;
							for (int i=0; i< tableViewInfo.Count; i++)
							{
								if (tableViewInfo[i].Visible)
								{
									Columns[j]=tableViewInfo[i].Name;j++;
								}
							}
							Go("Options");
							break;
					}
				}
				else
				{
					if(tabsHelper.curTabName == "Options")
					{
						switch(actionType)
						{
							case WizardBase.ActionType.Open:
								labelStep.Text = ContactLists.Properties.messages.Specify_export_options;
								labelDescription.Text = ContactLists.Properties.messages.Specify_statuses_of_email_addresses_to_be_exported;
								buttonPrev.Enabled = true;
								// A new format object is created each time the Options tab opens,
								// so the settings applied on Next always start from its defaults.
								textFormat = new DataConversion.TextFormat();
								break;

							case WizardBase.ActionType.Next:
								// These fixed settings give tab separators, a header line and
								// values wrapped in double quotes.
								textFormat.FieldSeparator = '\t';
								textFormat.IncludeFieldName = true;
								textFormat.HaveTextQualifier = true;
								textFormat.TextQualifier = '\"';
								System.Windows.Forms.SaveFileDialog dlg=new SaveFileDialog();
								dlg.Title=ContactLists.Properties.messages.Save_items;
								dlg.CheckFileExists=false;
								dlg.Filter="Excel files (*.xls)|*.xls|Comma separated (*.csv)|*.csv";
								if(dlg.ShowDialog()==System.Windows.Forms.DialogResult.OK)
								{
									this.FileName=dlg.FileName;
									Go("Progress");
								}
								else
								{
									// Dismissing the save dialog closes the whole wizard with
									// DialogResult.OK.
									DialogResult=System.Windows.Forms.DialogResult.OK;
									Close();
								}
								break;

							case WizardBase.ActionType.Prev:
								Go("SelectFields");
								break;
						}
					}
					else
					{
						if(tabsHelper.curTabName == "Progress")
						{
							switch(actionType)
							{
								case WizardBase.ActionType.Open:
									labelStep.Text = ContactLists.Properties.messages.Exporting;
									labelDescription.Text = "";
									progressBox.StatusTS = ContactLists.Properties.messages.Exporting;
									// The progress maximum comes from GetCleanCount, but value
									// counts every row read, so the two can differ.
									progressBox.MaximumTS = list.GetCleanCount();
									value = progressBox.ValueTS =0;
									try
									{
										buttonNext.Text = WizardBase.FinishText;
										buttonNext.Enabled = false;
										buttonPrev.Enabled = false;
										buttonView.Enabled = false;
										good = this.checkBoxGood.Checked;
										bad = this.checkBoxBad.Checked;
										unverified = this.checkBoxUnverified.Checked;

										execute=true;
										thread = new Thread(new ThreadStart(this.Export));
										thread.Name = "Export to Text";
										// As a background thread it does not keep the process
										// alive. The cultures match the application's so that
										// messages and value formatting read the same way as on
										// the UI thread.
										thread.IsBackground = true;
										thread.CurrentCulture = StaticLists.cultureInfo;
										thread.CurrentUICulture = StaticLists.cultureInfo;
										thread.Start();
									}
									catch(Exception e){System.Windows.Forms.MessageBox.Show(e.Message);}

									break;

								case WizardBase.ActionType.Next:
									this.DialogResult = DialogResult.OK;
									this.Close();
									break;

								case WizardBase.ActionType.Prev:
									Go("TextFormat");
									break;
							}
						}
					}
				}

			}
			catch(Exception e)
			{
				Common.ExMgr.Error(e);
			}
		}

		/// <summary>
		/// With limit 0, the method overwrites the file at FileName. With a positive limit, it
		/// reads at most limit rows into a StringWriter. It returns null if the file cannot be
		/// opened or the trial limit stops the export; otherwise it returns previewWriter.
		/// </summary>
		private StringWriter  ExportToText(int limit)
		{
			if(limit == 0)
			{
				try
				{
					fileWriter = new StreamWriter(FileName, false);
					
				}
				catch (System.Exception e)
				{
					Common.Dialogs.ThreadSafeError(this, string.Format("{0} \n {1}: {2}", ContactLists.Properties.messages.Error_opening_source_file__Please_verify_if_file_exists_or_access_permissions_, ContactLists.Properties.messages.Error, e.Message));
					return null;
				}
			}
			else
			{
				previewWriter = new StringWriter();
			}

			records = new DataSourceIterator();
			source = new DataConversion.DataSource(DataConversion.DataSourceFormat.ListsSet, Lists.dbfilename);
			
			source.ListName = _listsmanager.SelectedListName;
			// Example: limit 20 yields "SELECT  TOP 20  * FROM Addresses WHERE ...". Single quotes
			// in the list name are doubled, so O'Brien becomes O''Brien inside the literal.
			string top=limit > 0 ? string.Format(" TOP {0} ", limit) : "";
			source.CommandText = string.Format("SELECT {0} * FROM Addresses WHERE ListName = '{1}'", top, (source.ListName ?? "").Replace("'", "''"));

			((DataSourceIterator)records).Open(source);

			// A preview uses the live textFormat, while a file export uses the SaveListFormat copy
			// taken in Export.
			DataConversion.TextFormat textFormatEx = limit > 0 ? textFormat : SaveListFormat;

		

			string sep;
			// In fixed-width mode the separator is Width spaces, so Width 3 gives three spaces;
			// otherwise it is the single separator character.
			if(textFormatEx.FixedWidth)
			{
				sep = "";
				for(int i=0; i<textFormatEx.Width; i++)
					sep += " ";
			}
			else sep = textFormatEx.FieldSeparator.ToString();

			string line, qualifier;
			qualifier = "";
			if(textFormatEx.HaveTextQualifier)
				qualifier = textFormatEx.TextQualifier.ToString();

			//Заголовок таблицы	
			if(textFormatEx.IncludeFieldName == true)
			{
				line = "";
				// The header wraps each name in qualifiers and puts separators only between names,
				// for example "Name"<tab>"Email".
				for(int i=0; i<Columns.Length; i++)
				{
					if(i == Columns.Length-1)
					{
						line += (qualifier + this.Columns[i] + qualifier);
					}
					else
					{
						line += (qualifier + this.Columns[i] + qualifier + sep);
					}
				}
				if (limit > 0)previewWriter.WriteLine(line);
				else fileWriter.WriteLine(line);
			}

			//Записи таблицы
			int status;

			foreach(Interfaces.iFields row in records)
			{
				// A null StatusCode, or one that Convert cannot turn into an integer, is treated
				// as 0 (unverified).
				if(row["StatusCode"].Value != DBNull.Value)
				{
					try
					{
						status = Convert.ToInt32(row["StatusCode"].Value);
					}
					catch
					{
						status = 0;
					}
				}
				else
				{
					status = 0;
				}

				// Status 1 is good, any value above 1 is bad and 0 is unverified. Negative codes
				// match no option, so those rows are never written.
				if((good && status == 1) ||
					(bad && status > 1) ||
					(unverified && status == 0))
				{
					line = "";
					string sepCur=sep;
					for(int i=0; i<Columns.Length; i++)
					{
						// The last column gets no trailing separator.
						if(i == Columns.Length-1) sepCur="";
						if(textFormatEx.HaveTextQualifier)
							line += (textFormatEx.TextQualifier + 
								Convert.ToString(row[Columns[i]].Value) + 
								textFormatEx.TextQualifier + sepCur);
						else
							line += (Convert.ToString(row[Columns[i]].Value) + sepCur);
					}
					if (limit > 0)previewWriter.WriteLine(line);
					else fileWriter.WriteLine(line);
				}

				if(limit == 0)
				{
					progressBox.ValueTS = ++this.value;

					// When saving is not allowed, the export stops once the count reaches
					// StaticLists.TrialEmailsCount. For example, with a count of 50 it stops after
					// the 50th row is read. CloseMainThread then aborts this same export thread
					// while execute is true.
					if(IsLimitExceeded(value))
					{
						ListsManager.Registration.YouCantSaveMessage();
						this.OnExportCompleted();
						CloseStringConnection();
						CloseMainThread();
						return null;
					}
				}
			}

			CloseStringConnection();
			return previewWriter;
		}
		/// <summary>
		/// Closes whichever writers exist. It can run twice in one export, once here and once in
		/// Export's finally block.
		/// </summary>
		private void CloseStringConnection()
		{
			if(previewWriter!=null)
				previewWriter.Close();
			if(fileWriter!=null)
				fileWriter.Close();
		}

		/// <summary>
		/// Registered copies are never limited; unregistered ones are limited once value reaches
		/// the trial count.
		/// </summary>
		private bool IsLimitExceeded(int value)
		{
			if(!ListsManager.Registration.CanSave && 
				value >= StaticLists.TrialEmailsCount) return true;
			else return false;
		}

		#region thread
		/// <summary>
		/// Entry point of the export thread, started from the Progress tab's Open step.
		/// </summary>
		public void Export()
		{
			
			try
			{
				this.progressBox.StatusTS = ContactLists.Properties.messages.Exporting;
				this.progressBox.ValueTS = 0;
				this.SaveListFormat = this.textFormat;
				
				ExportToText(0);
				
			}
			catch(Exception e)
			{
				Common.ExMgr.Error(e);
			}
			finally
			{
				// The file is closed after a read error or a Cancel as well.
				CloseStringConnection();
			}
			this.OnExportCompleted();

		}

		/// <summary>
		/// The status text is set from the worker thread, and the button changes are marshalled to
		/// the UI thread with Invoke.
		/// </summary>
		private void OnExportCompleted()
		{
			this.progressBox.StatusTS = ContactLists.Properties.messages.Export_is_completed;
			
			this.Invoke(new Common.VoidDelegate(EnableButtons));
			Common.Tools.GarbageCollect();
		}

		private void EnableButtons()
		{
			this.buttonNext.Enabled = true;
			this.buttonView.Enabled = true;
		}

		#endregion

		#region events
		/// <summary>
		/// Opens the exported file through the shell.
		/// </summary>
		private void buttonView_Click(object sender, System.EventArgs e)
		{
			Tools.ShellExecute(this.FileName);
		}

		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		#endregion

		#endregion

		#region dispose
		/// <summary>
		/// The thread is aborted before Close; the FormClosed handler then finds execute false and
		/// does nothing more.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			CloseMainThread();
			Close();
		}

		private void ExportExcel2Wizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			CloseMainThread();
		}

		/// <summary>
		/// Any exception raised while aborting is shown through ExMgr.Alert instead of being
		/// propagated.
		/// </summary>
		private void CloseMainThread()
		{
			try
			{
				if(execute && thread!=null)
				{
					thread.Abort();
					execute = false;
				}
			}
			catch(Exception e)
			{
				ExMgr.Alert(e);
			}
		}
		#endregion
	}
}
