/*
 * Runs a five-page import from a table of a registered database into a contact list. Do is a state
 * machine: the current page name selects a block, and the action (Open, Next, Prev) selects what
 * that block does. One DataSource is filled in order: the provider, connection string and name of
 * the chosen Database, then TableName, ListName and ColumnsMapping. The Progress page hands the
 * DataSource to an Importer. The Importer's events update the bar through thread-safe setters and
 * use Invoke for the label and Finish button.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Common;
using ContactLists.Properties;

namespace ContactLists.Import.DB
{
	/// <summary>
	/// Imports contacts from a table of an outside database: the database (DatabasesBox), the table
	/// (DatabaseExplorerBox shows its first rows), the list, and the table's columns that hold the contact
	/// fields. An Importer reads the table's rows on a background thread.
	/// </summary>
	public class DatabaseImportWizard : WizardBase
	{
		/// <summary>
		/// Empty when Open runs and complete only once ImportFormat's Next has added
		/// ColumnsMapping.
		/// </summary>
		private DataConversion.DataSource source;
		private ListsManager ListManager;
		private List list;
		private Importer import;
		private FieldMappings fieldMappings;
		/// <summary>
		/// Set by the Database page's Next; the Table page opens the explorer on it and shows its
		/// name.
		/// </summary>
		private Database database;
		/// <summary>
		/// Rows reported by the Importer so far; drives the bar and the final imported count.
		/// </summary>
		private int value;
		/// <summary>
		/// True from Start until Completed; tells FormClosed whether a running import must be
		/// cancelled.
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
		private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
		private DatabasesBox databasesBox;
		private DatabaseExplorerBox databaseExplorerBox;
		private ToBox toBox;
		private MappingBox mappingBox;
		private ProgressBox progressBox;
		private Label labelFileInfo;
		private Label labelContactsInfo;

		public DatabaseImportWizard()
		{
			InitializeComponent();
			// Created after InitializeComponent, by which time the five pages have been added to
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
			this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
			this.databasesBox = new Common.DatabasesBox();
			this.databaseExplorerBox = new Common.DatabaseExplorerBox();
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
			this.xtraTabPage4,
			this.xtraTabPage5});
			this.xtraTabPage1.Controls.Add(this.databasesBox);
			this.xtraTabPage1.Text = "Database";
			this.xtraTabPage2.Controls.Add(this.databaseExplorerBox);
			this.xtraTabPage2.Text = "Table";
			this.xtraTabPage3.Controls.Add(this.toBox);
			this.xtraTabPage3.Text = "SelectList";
			this.xtraTabPage4.Controls.Add(this.mappingBox);
			this.xtraTabPage4.Text = "ImportFormat";
			this.xtraTabPage5.Controls.Add(this.labelContactsInfo);
			this.xtraTabPage5.Controls.Add(this.labelFileInfo);
			this.xtraTabPage5.Controls.Add(this.progressBox);
			this.xtraTabPage5.Text = "Progress";
			// 
			// databasesBox
			// 
			this.databasesBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.databasesBox.Name = "databasesBox";
			// 
			// databaseExplorerBox
			// 
			this.databaseExplorerBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.databaseExplorerBox.Name = "databaseExplorerBox";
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
			// DatabaseImportWizard
			// 
			this.ClientSize = new System.Drawing.Size(500, 380);
			this.Name = "DatabaseImportWizard";
			this.Text = "Import from database";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatabaseImportWizard_FormClosed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Nothing is chosen before the form shows; the database and everything after it are picked
		/// on the pages.
		/// </summary>
		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			source = new DataConversion.DataSource();
			Go("Database");
			return ShowDialog(StaticLists.MainForm);
		}

		/// <summary>
		/// A warning or a bare return keeps the wizard on the current page. Any exception is passed
		/// to ExMgr.Error instead of propagating out of Do.
		/// </summary>
		protected override void Do(ActionType actionType)
		{
			try
			{
				if (tabsHelper.curTabName == "Database")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = DatabasesBox.WizardStepName;
							labelDescription.Text = DatabasesBox.WizardStepDescription;
							buttonPrev.Enabled = false;
							databasesBox.Open(StaticLists.Databases);
							break;
						case ActionType.Next:
							// With nothing selected, Next does nothing and shows no warning.
							if (databasesBox.listView.SelectedItems.Count == 0)
								return;
							// The text of the first selected item is the key into
							// StaticLists.Databases.
							database = StaticLists.Databases[databasesBox.listView.SelectedItems[0].Text];
							source.dsFormat = database.DataProvider;
							source.ConnectionString = database.cnstring;
							source.Name = database.DatabaseName;
							Go("Table");
							break;
					}
					return;
				}
				if (tabsHelper.curTabName == "Table")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = DatabaseExplorerBox.WizardStepName;
							labelDescription.Text = database.DatabaseName;
							buttonPrev.Enabled = true;
							databaseExplorerBox.Open(database);
							break;
						case ActionType.Next:
							// Next is refused until a table is selected in the explorer box.
							if (databaseExplorerBox.tablesBox.SelectedTableName == null)
							{
								Dialogs.ThreadSafeWarning(this, messages.Please_select_table);
								return;
							}
							source.TableName = databaseExplorerBox.tablesBox.SelectedTableName;
							Go("SelectList");
							break;
						case ActionType.Prev:
							Go("Database");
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
							Go("Table");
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
							// Column names come from source.GetFields, after the connection and
							// table have been set on the earlier pages.
							mappingBox.Open(fieldMappings, source.GetFields());
							break;
						case ActionType.Next:
							if (!mappingBox.Validate())
								return;
							// Rebuilt on every Next, so changes made after going back leave no
							// stale pairs; fields with no column chosen are left out.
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
							labelFileInfo.Text = string.Format("{0} [{1}]", source.Name, source.TableName);
							// Next becomes Finish but stays disabled, along with Prev, until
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
			Log.Append("Import from database\r\n");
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
			// Reports rows read minus rows rejected for bad addresses, so 250 rows with 10 bad
			// give 240. Invoke runs the label and button updates on the form's thread.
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
		/// Closing stops an import still running.
		/// </summary>
		private void DatabaseImportWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			// execute is true only between Start and Completed, so import is always set whenever
			// Cancel is called.
			if (execute)
				import.Cancel();
		}
	}
}
