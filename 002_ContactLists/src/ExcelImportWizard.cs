/*
 * Runs a multi-page import from an Excel sheet into a contact list. Open picks the file, starts
 * Excel and loads the workbook before the form is shown. After that, Do is a state machine: the
 * current page name selects a block, and the action (Open, Next, Prev) selects what that block
 * does. Each step adds to one shared DataSource, and the Progress page hands that DataSource to an
 * Importer. The Importer's Started, Progress and Completed events drive the progress bar through
 * its thread-safe setters, and they use Invoke for the form's own controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Common;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Imports contacts from a sheet of an Excel workbook: the workbook is chosen first, then the sheet
	/// (ExcelExplorerBox shows its first rows), the list, and the sheet's columns (named by its first row)
	/// that hold the contact fields. An Importer reads the sheet's rows on a background thread.
	/// </summary>
	public class ExcelImportWizard : WizardBase
	{
		/// <summary>
		/// Built up in order: file name and format in Open, TableName on Sheet, ListName on
		/// SelectList and ColumnsMapping on ImportFormat; the Importer gets it on the Progress
		/// page.
		/// </summary>
		private DataConversion.DataSource source;
		private ListsManager ListManager;
		private List list;
		private Importer import;
		private FieldMappings fieldMappings;
		/// <summary>
		/// The Excel instance started in Open; it is quit when the form closes.
		/// </summary>
		private Excel._Application excelApplication;
		/// <summary>
		/// Rows reported by the Importer so far; it drives the bar and the final imported count.
		/// </summary>
		private int value;
		/// <summary>
		/// True from Start until Completed; tells FormClosed whether an import is still running and
		/// must be cancelled.
		/// </summary>
		private bool execute;
		/// <summary>
		/// Collects this import's log text, which is handed to StaticLists.Log on completion.
		/// </summary>
		private StringBuilder Log;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private ExcelExplorerBox excelExplorerBox;
		private ToBox toBox;
		private MappingBox mappingBox;
		private ProgressBox progressBox;
		private Label labelFileInfo;
		private Label labelContactsInfo;

		public ExcelImportWizard()
		{
			InitializeComponent();
			// Created after InitializeComponent, by which time the four pages have been added to
			// xtraTabControl.
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.excelExplorerBox = new Common.ExcelExplorerBox();
			this.toBox = new ToBox();
			this.mappingBox = new Common.MappingBox();
			this.progressBox = new ProgressBox();
			this.labelFileInfo = new System.Windows.Forms.Label();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
			this.xtraTabPage1,
			this.xtraTabPage2,
			this.xtraTabPage3,
			this.xtraTabPage4});
			this.xtraTabPage1.Controls.Add(this.excelExplorerBox);
			this.xtraTabPage1.Text = "Sheet";
			this.xtraTabPage2.Controls.Add(this.toBox);
			this.xtraTabPage2.Text = "SelectList";
			this.xtraTabPage3.Controls.Add(this.mappingBox);
			this.xtraTabPage3.Text = "ImportFormat";
			this.xtraTabPage4.Controls.Add(this.labelContactsInfo);
			this.xtraTabPage4.Controls.Add(this.labelFileInfo);
			this.xtraTabPage4.Controls.Add(this.progressBox);
			this.xtraTabPage4.Text = "Progress";
			// 
			// excelExplorerBox
			// 
			this.excelExplorerBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.excelExplorerBox.Name = "excelExplorerBox";
			// 
			// toBox
			// 
			this.toBox.Location = new System.Drawing.Point(12, 12);
			this.toBox.Name = "toBox";
			this.toBox.Size = new System.Drawing.Size(400, 90);
			// 
			// mappingBox
			// 
			this.mappingBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mappingBox.Name = "mappingBox";
			// 
			// labelFileInfo
			// 
			this.labelFileInfo.Location = new System.Drawing.Point(12, 12);
			this.labelFileInfo.Name = "labelFileInfo";
			this.labelFileInfo.Size = new System.Drawing.Size(468, 16);
			// 
			// labelContactsInfo
			// 
			this.labelContactsInfo.Location = new System.Drawing.Point(12, 32);
			this.labelContactsInfo.Name = "labelContactsInfo";
			this.labelContactsInfo.Size = new System.Drawing.Size(468, 32);
			// 
			// progressBox
			// 
			this.progressBox.Location = new System.Drawing.Point(12, 72);
			this.progressBox.Name = "progressBox";
			this.progressBox.Size = new System.Drawing.Size(468, 80);
			// 
			// ExcelImportWizard
			// 
			this.ClientSize = new System.Drawing.Size(500, 380);
			this.Name = "ExcelImportWizard";
			this.Text = "Import from Excel";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExcelImportWizard_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The workbook is chosen and read before the wizard shows; Cancel there, or a workbook that can't be read,
		/// returns Cancel.
		/// </summary>
		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			source = new DataConversion.DataSource();
			source.dsFormat = DataConversion.DataSourceFormat.XL;
			// SelectFile returns null on Cancel, which ends the wizard before Excel is started.
			source.Name = Dialogs.SelectFile("Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*");
			if (source.Name == null)
				return DialogResult.Cancel;
			try
			{
				excelApplication = new Excel.ApplicationClass();
				// The third argument opens the workbook read-only; Missing.Value leaves every
				// other optional COM parameter at its default.
				Excel.Workbook workbook = excelApplication.Workbooks.Open(source.Name,
					System.Reflection.Missing.Value, true,
					System.Reflection.Missing.Value, System.Reflection.Missing.Value,
					System.Reflection.Missing.Value, System.Reflection.Missing.Value,
					System.Reflection.Missing.Value, System.Reflection.Missing.Value,
					System.Reflection.Missing.Value, System.Reflection.Missing.Value,
					System.Reflection.Missing.Value, System.Reflection.Missing.Value);
				excelExplorerBox.Open(workbook.Worksheets);
			}
			catch (Exception e)
			{
				Dialogs.Warning(messages.Cannot_open_the_file_ + " " + e.Message);
				return DialogResult.Cancel;
			}
			Go("Sheet");
			return ShowDialog(StaticLists.MainForm);
		}

		/// <summary>
		/// A warning followed by return keeps the wizard on the current page. Any exception is
		/// passed to ExMgr.Error instead of propagating out of Do.
		/// </summary>
		protected override void Do(ActionType actionType)
		{
			try
			{
				if (tabsHelper.curTabName == "Sheet")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = messages.Select_a_sheet;
							labelDescription.Text = source.Name;
							buttonPrev.Enabled = false;
							break;
						case ActionType.Next:
							// Next is refused until a sheet is selected in the explorer box.
							if (excelExplorerBox.sheetsBox.SelectedSheetName == null)
							{
								Dialogs.ThreadSafeWarning(this, messages.Please_select_sheet);
								return;
							}
							source.TableName = excelExplorerBox.sheetsBox.SelectedSheetName;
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
							// A list is created only when no list of that name exists. Otherwise
							// the existing list is used even if NewList is set, so a repeated name
							// imports into that list.
							if (toBox.NewList && ListsManager.Lists[toBox.ListName] == null)
							{
								list = new List(toBox.ListName, "");
								ListsManager.Lists.Add(list, false);
							}
							else
							{
								list = ListsManager.Lists[toBox.ListName];
							}
							list.LoadFirstRecords(false);
							source.ListName = toBox.ListName;
							ListManager.SelectedList = list;
							Go("ImportFormat");
							break;
						case ActionType.Prev:
							Go("Sheet");
							break;
					}
					return;
				}
				if (tabsHelper.curTabName == "ImportFormat")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = messages.Select_fields;
							labelDescription.Text = messages.Please_specify_fields_containing_Email__Name_and_other_data_of_the_recipients;
							fieldMappings = List.ImportFieldMappings.Clone();
							List<string> columns = new List<string>();
							// Offered column names are those of the DataTable bound to the sheet
							// preview grid; the cast requires that the grid's DataSource is a
							// DataTable.
							foreach (DataColumn column in ((DataTable)excelExplorerBox.sheetBox.dataGrid.DataSource).Columns)
								columns.Add(column.ColumnName);
							mappingBox.Open(fieldMappings, columns);
							break;
						case ActionType.Next:
							if (!mappingBox.Validate())
								return;
							// Rebuilt from scratch on every Next, so going back and changing the
							// mapping leaves no stale pairs. Fields with no column chosen are left
							// out, so Email mapped to column B and Name left blank gives the
							// single pair Email to B.
							source.ColumnsMapping.Clear();
							foreach (FieldMapping field in fieldMappings)
								if (field.TableField.Length > 0)
									source.ColumnsMapping.Add(field.Name, field.TableField);
							Go("Progress");
							break;
						case ActionType.Prev:
							Go("SelectList");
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
							labelFileInfo.Text = string.Format("{0} {1} [{2}]", messages.File_Name_, source.Name, source.TableName);
							// Next becomes Finish, but it stays disabled along with Prev until
							// import_Completed enables it.
							buttonNext.Text = FinishText;
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
							Log = new StringBuilder();
							import = new Importer(source);
							import.Started += import_Started;
							import.Progress += import_Progress;
							import.Completed += import_Completed;
							// Set before Start so that closing the form at any point during the
							// run cancels the import.
							execute = true;
							import.Start();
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
				ExMgr.Error(e);
			}
		}

		private void import_Started(object sender, EventArgs e)
		{
			// Each import starts with the bar at 0 of 100.
			progressBox.MaximumTS = 100;
			progressBox.ValueTS = value = 0;
			progressBox.StatusTS = messages.Importing;
			Log.Append("Import from Excel file\r\n");
		}

		/// <summary>
		/// The number of rows is not known ahead, so the bar's maximum grows tenfold whenever the bar is full.
		/// </summary>
		private void import_Progress(object sender, EventArgs e)
		{
			// For example, with the maximum at 100, row 101 lifts it to 1000 and row 1001 lifts it
			// to 10000.
			if (++value > progressBox.MaximumTS)
				progressBox.MaximumTS *= 10;
			progressBox.ValueTS = value;
		}

		private void import_Completed(object sender, EventArgs e)
		{
			execute = false;
			// The maximum becomes the row count, so the bar ends full; with no rows both are 0.
			progressBox.MaximumTS = value;
			progressBox.StatusTS = messages.Import_completed;
			// Reports rows read minus rows the Importer rejected for bad addresses, so 250 rows
			// with 10 bad give 240. Invoke runs the label and button updates on the form's thread.
			Invoke(new VoidStringDelegate(SetInfo), string.Format("{0} {1}", value - import.BadEmailsCount, messages.contacts_have_been_imported));
			Invoke(new VoidDelegate(EnableButtonNext));
			Log.Append("Import finished successfully\r\n");
			// The whole log goes out in one ThreadSafeAdd call, under source "Lists" and action
			// "Import".
			StaticLists.Log.ThreadSafeAdd("Lists", "Import", Log.ToString());
		}

		private void SetInfo(string text)
		{
			labelContactsInfo.Text = text;
		}

		private void EnableButtonNext()
		{
			buttonNext.Enabled = true;
		}

		/// <summary>
		/// Closing stops an import still running and lets Excel go.
		/// </summary>
		private void ExcelImportWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// execute is true only between Start and Completed, so import is always set whenever
			// Cancel is called.
			if (execute)
				import.Cancel();
			// Excel is quit whether the import finished, was cancelled or never started.
			if (excelApplication != null)
				excelApplication.Quit();
		}
	}
}
