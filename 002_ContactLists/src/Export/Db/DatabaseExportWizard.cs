/*
 * Runs a modal wizard that exports the selected contact list into a table of a chosen database. Do
 * handles each step, named "Database", "SelectTable", "ExportFormat" and "Progress", for the Open,
 * Next and Prev actions. As the user advances, it fills the shared DataSource with the provider,
 * connection string, list name, table name and column mapping. Choosing a new table creates it
 * before the progress step. The progress step runs Export on a background thread, whose converter
 * events drive the progress box and stop early at the trial limit. Open must be called first,
 * because it sets the list manager and creates the DataSource.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DataConversion;
using Common;
using ContactLists;
using ContactLists.Properties;

namespace ContactLists.Export.Db
{
	public class DatabaseExportWizard : WizardBase
	{
		private System.ComponentModel.Container components = null;

		#region Class members

		/// <summary>
		/// Replaced by List.ExportFieldMappings.Clone() whenever the ExportFormat step opens; that
		/// step's Next reads its Email, Name and URL entries.
		/// </summary>
		public Common.FieldMappings FieldMappings = new Common.FieldMappings();
		public Control control;
		public Common.Database database;
		public bool IsImportExcel;
		/// <summary>
		/// Set once the converter reports completion; if the Progress step is opened again
		/// afterwards, the wizard closes instead of starting a second export.
		/// </summary>
		public bool threadIsExecuted;
		/// <summary>
		/// True from thread start until CloseThread closes the converter, so the converter is
		/// closed at most once per export even though Cancel and FormClosed both call CloseThread.
		/// </summary>
		public bool execute = false;

		#endregion

		#region Private members

		/// <summary>
		/// Table names of the chosen database, shown by the table box and used to reject a new
		/// table name that already exists.
		/// </summary>
		private string[] tables;
		/// <summary>
		/// Running progress count: reset to the converter's Min on InitProgress and raised by each
		/// Progress event's Counter.
		/// </summary>
		private int value = 0;
		private System.Threading.ThreadStart start;
		private System.Threading.Thread thread;
		private DataConversion.DataConverter converter;
		private ADODB.Recordset rec;
		/// <summary>
		/// Destination description built up step by step; a fresh one is created by each Open call.
		/// </summary>
		private DataConversion.DataSource source;
		#endregion

		#region Components

		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DatabasesBox databasesBox;
		private SelectTableBox selectTableBox;
		private MappingBox mappingBox;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private ProgressBox progressBox;
		private ListsManager ListManager; 

		#endregion

		#region Construct/destruct

		public DatabaseExportWizard()
		{
			InitializeComponent();

			// Created after InitializeComponent because it needs the tab control and panel that
			// method builds.
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		} 

		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseExportWizard));
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.databasesBox = new Common.DatabasesBox();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.selectTableBox = new ContactLists.Export.Db.SelectTableBox();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.mappingBox = new Common.MappingBox();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.progressBox = new ContactLists.ProgressBox();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
			this.xtraTabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			this.xtraTabPage4.SuspendLayout();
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
            this.xtraTabPage3,
            this.xtraTabPage4});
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
			this.xtraTabPage1.Controls.Add(this.databasesBox);
			this.xtraTabPage1.Font = null;
			this.xtraTabPage1.Name = "xtraTabPage1";
			// 
			// databasesBox
			// 
			this.databasesBox.AccessibleDescription = null;
			this.databasesBox.AccessibleName = null;
			resources.ApplyResources(this.databasesBox, "databasesBox");
			this.databasesBox.BackgroundImage = null;
			this.databasesBox.Font = null;
			this.databasesBox.Name = "databasesBox";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.AccessibleDescription = null;
			this.xtraTabPage2.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			this.xtraTabPage2.BackgroundImage = null;
			this.xtraTabPage2.Controls.Add(this.selectTableBox);
			this.xtraTabPage2.Font = null;
			this.xtraTabPage2.Name = "xtraTabPage2";
			// 
			// selectTableBox
			// 
			this.selectTableBox.AccessibleDescription = null;
			this.selectTableBox.AccessibleName = null;
			resources.ApplyResources(this.selectTableBox, "selectTableBox");
			this.selectTableBox.BackgroundImage = null;
			this.selectTableBox.Name = "selectTableBox";
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.AccessibleDescription = null;
			this.xtraTabPage3.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
			this.xtraTabPage3.BackgroundImage = null;
			this.xtraTabPage3.Controls.Add(this.mappingBox);
			this.xtraTabPage3.Font = null;
			this.xtraTabPage3.Name = "xtraTabPage3";
			// 
			// mappingBox
			// 
			this.mappingBox.AccessibleDescription = null;
			this.mappingBox.AccessibleName = null;
			resources.ApplyResources(this.mappingBox, "mappingBox");
			this.mappingBox.BackgroundImage = null;
			this.mappingBox.Font = null;
			this.mappingBox.Name = "mappingBox";
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.AccessibleDescription = null;
			this.xtraTabPage4.AccessibleName = null;
			resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
			this.xtraTabPage4.BackgroundImage = null;
			this.xtraTabPage4.Controls.Add(this.progressBox);
			this.xtraTabPage4.Font = null;
			this.xtraTabPage4.Name = "xtraTabPage4";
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
			// DatabaseExportWizard
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "DatabaseExportWizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DatabaseExportWizard_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			this.xtraTabPage3.ResumeLayout(false);
			this.xtraTabPage4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Export

		/// <summary>
		/// Stores the list manager, resets the destination, shows the first step and blocks until
		/// the dialog closes; DialogResult is set to OK only when Finish is pressed on the progress
		/// step.
		/// </summary>
		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			source = new DataSource();
		
			this.Go("Database");
			return ShowDialog();
		}

		/// <summary>
		/// The branch is chosen by the current tab name; returning early from Next keeps the user
		/// on the same step, and any exception is reported through ExMgr.Error.
		/// </summary>
		protected override void Do(ActionType actionType)
		{
			try
			{
				if (tabsHelper.curTabName == "Database")
				{
					switch(actionType)
					{
						case ActionType.Open:

							labelStep.Text = DatabasesBox.WizardStepName;
							labelDescription.Text = DatabasesBox.WizardStepDescription;

							buttonPrev.Enabled = false;

							databasesBox.Open( StaticLists.Databases );

							break;

						case ActionType.Next:

							// get db name
							if( databasesBox.listView.SelectedIndices.Count < 1 )
								return;

							// The database is looked up by the text of the first selected item.
							int index = databasesBox.listView.SelectedIndices[0];

							if( index < 0 )
								return;

							string dbName = databasesBox.listView.SelectedItems[0].Text;
							database = StaticLists.Databases[dbName];

							// get tables
							tables = database.GetTableNames();

							if( tables.Length == 0 )
							{
								Dialogs.ThreadSafeWarning( this, Properties.messages.There_are_no_tables_in_the_database );
								return;
							}

							// Copies the connection details so later steps and the export thread
							// work only from source.
							source.dsFormat = database.DataProvider;
							source.ConnectionString = database.cnstring;
							source.Name = database.DatabaseName;

							this.Go("SelectTable");
							break;
					}
				}
				else if (tabsHelper.curTabName == "SelectTable")
				{
					switch(actionType)
					{
						case ActionType.Open:

							labelStep.Text = Properties.messages.Select_table;
							labelDescription.Text = "";

							selectTableBox.radioButtonNewTable.Checked = true;

							buttonPrev.Enabled = true;

							selectTableBox.Open( tables );

							break;

						case ActionType.Next:					

							source.ListName = ListManager.SelectedListName;
							source.TableName = selectTableBox.TableName;

							// A new table name must be non-empty and must not equal an existing
							// name; the comparison is case-sensitive, so "contacts" passes when
							// "Contacts" exists.
							if( selectTableBox.radioButtonNewTable.Checked )
							{
								if( source.TableName.Length == 0 )
								{
									Dialogs.ThreadSafeWarning( this, Properties.messages.Please_enter_table_name );
									return;
								}

								// check name for duplication
								for( int i=0; i<tables.Length; i++ )
								{
									if( tables[i] == source.TableName )
									{
										Dialogs.ThreadSafeWarning( this, Properties.messages.The_table + source.TableName + Properties.messages.already_exists);
										return;
									}
								}

								// The table is created here, so a failure leaves the user on this
								// step.
								if (!CreateNewTable())
								{
									return;
								}

								this.Go("Progress");
							}
							else
							{
								// Excel destinations skip field mapping; other existing tables go
								// to ExportFormat to choose the Email, Name and URL columns.
								if( source.dsFormat == DataSourceFormat.Excel )
								{
									Go("Progress");
									break;
								}

								//go custom export format
								this.Go("ExportFormat");

							}
							break;

						case ActionType.Prev:

							this.Go("Database");
							break;
					}
				}
				else if( tabsHelper.curTabName == "ExportFormat" )
				{
					switch(actionType)
					{
						case ActionType.Open:

							labelStep.Text = ContactLists.Properties.messages.Select_fields;
							labelDescription.Text = 
								ContactLists.Properties.messages.Please_specify_what_fields_contain_Email__Name_and_Url_of_recipient_;

							buttonPrev.Enabled = true;

							// clone
							FieldMappings = List.ExportFieldMappings.Clone();
							List<string> dbField = source.GetFields();
							mappingBox.Open( FieldMappings, dbField );

							break;

						case ActionType.Next:

							// Cleared first so moving back and forward again does not add the same
							// keys twice; it stays empty if validation fails.
							source.ColumnsMapping.Clear();

							if( !mappingBox.Validate() )
								return;

							source.ColumnsMapping.Add( "Email", FieldMappings[ "Email" ].TableField );
							source.ColumnsMapping.Add( "Name", FieldMappings[ "Name" ].TableField );
							source.ColumnsMapping.Add( "URL", FieldMappings[ "URL" ].TableField );
							
							this.Go("Progress");
							break;

						case ActionType.Prev:

							this.Go("SelectTable");
							break;
					}
				}
				else if( tabsHelper.curTabName == "Progress" )
				{
					switch(actionType)
					{
						case WizardBase.ActionType.Open:

							labelStep.Text = ContactLists.Properties.messages.Exporting;
							labelDescription.Text = "";

							// set Progress TabPage 
							progressBox.StatusTS = ContactLists.Properties.messages.Exporting;
							start = new System.Threading.ThreadStart(this.Export);
							// A completed export is not run again; reopening this step closes the
							// wizard.
							if( threadIsExecuted )
							{
								this.Close();
								break;
							}
							try
							{
								// starting...
								buttonNext.Text = WizardBase.FinishText;
								// Finish stays disabled until OnPrgsCompleted enables it, and Prev
								// is disabled so the user cannot leave mid-export.
								buttonNext.Enabled = false; // disable Finish button
								buttonPrev.Enabled = false; // disable Prev button
								execute = true;
								thread = new System.Threading.Thread( start );
								// As a background thread it will not keep the process alive; the
								// culture setting makes text on that thread use the application's
								// culture.
								thread.IsBackground = true;
								thread.CurrentCulture = StaticLists.cultureInfo;
								thread.CurrentUICulture = StaticLists.cultureInfo;
								thread.Start();
							}
							catch( Exception ex )
							{
								MessageBox.Show( ex.Message );
							}
							break;

						case WizardBase.ActionType.Next:

							DialogResult = DialogResult.OK;
							this.Close();
							break;

						case WizardBase.ActionType.Prev:

							this.Go("Import");
							break;
					}
				}
			}
			catch( Exception ex )
			{
				Common.ExMgr.Error( ex );
			}
		}

		/// <summary>
		/// Builds a table whose columns follow the fields of the list's recordset. For OleDb, seven
		/// characters from index 9 of the connection string pick the dialect. For example,
		/// "Provider=SQLOLEDB;…" yields "SQLOLED" and so MSSQL, and "Provider=MSDASQL;…" yields
		/// "MSDASQL" and so MySQL. A string shorter than 16 characters throws and returns false.
		/// Formats other than OleDb and Access create nothing and return true.
		/// </summary>
		bool CreateNewTable()
		{
			try
			{
				ADODB.ConnectionClass conn = new ADODB.ConnectionClass();
				conn.ConnectionString = source.ConnectionString;
				Builder builder = new Builder(conn);
				ADODB.Recordset recSource = ListsManager.Lists[source.ListName].GetRecordset();

				if (source.dsFormat == DataSourceFormat.OleDb)
				{
					switch (source.ConnectionString.Substring(9, 7))
					{
						case "MSDASQL":
							builder.CreateTableMySQL(source.TableName, recSource.Fields);
							break;
						case "SQLOLED":
							builder.CreateTableMSSQL(source.TableName, recSource.Fields);
							break;
						default:
							MessageBox.Show(Properties.messages.For_this_type_of_DB_is_not_defined_operations_, Properties.messages.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false; 
					}
				}
				else if (source.dsFormat == DataSourceFormat.Access)
				{
					builder.CreateTableAcces(source.TableName, recSource.Fields);
				}
				
				return true;
			}
			catch (Exception e)
			{
				ExMgr.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Runs on the worker thread. The handlers are attached before ExportRecordset, so the
		/// initial InitProgress event is not missed, and failures go to ExMgr.Error.
		/// </summary>
		public void Export()
		{
			try
			{
                converter = new DataConversion.DataConverter();
                
                converter.Destination = source;
                rec = ListsManager.Lists[source.ListName].GetRecordset();
				converter.Error += new DataConversion.ErrorHandler(this.OnConverterError );
				converter.InitProgress += new DataConversion.InitProgressHandler(this.OnInitPrgs );
				converter.Progress += new DataConversion.ProgressEventHandler(this.OnPrgs );
				converter.ProgressCompleted += new DataConversion.ProgressCompletedHandler(this.OnPrgsCompleted );

				converter.ExportRecordset(rec);
			}
			catch( Exception ex )
			{
				ExMgr.Error( ex );
			}
		}

		#region Converter Events Handler

		void OnConverterError( object sender, ErrorArgs args )
		{
			MessageBox.Show( args.Message, Properties.messages.Error, 
				MessageBoxButtons.OK, MessageBoxIcon.Stop );
		}

		/// <summary>
		/// Sets the progress bar range and start value; the TS members are the ones set from the
		/// export thread.
		/// </summary>
		private void OnInitPrgs( object sender, InitProgressEventArgs args )
		{
			value = args.Min;
			progressBox.ValueTS = value;
			progressBox.MaximumTS = args.Max;
		}

		/// <summary>
		/// Without a licence, if TrialEmailsCount were 50 and each event added 10, the fifth event
		/// reaches 50. It then shows the message, marks completion and closes the converter.
		/// </summary>
		private void OnPrgs( object sender, ProgressEventArgs args )
		{
			value += args.Counter;
			progressBox.ValueTS = value;
			if (IsLimitExceeded(value))
			{
				ListsManager.Registration.YouCantSaveMessage();
				OnPrgsCompleted(null, null);
				CloseThread();
				return;
			}
		}

		bool IsLimitExceeded(int value)
		{
			// Only unlicensed use is limited, and the >= test means reaching the count exactly
			// already stops the export.
			if (!ListsManager.Registration.CanSave)
				if (value >= StaticLists.TrialEmailsCount)
				{
					return true;
				}
			return false;
		}

		/// <summary>
		/// Also called directly from OnPrgs with null arguments, which are unused. The button is
		/// enabled through Invoke so that the control is changed on its own thread.
		/// </summary>
		private void OnPrgsCompleted( object sender, System.EventArgs args )
		{
			progressBox.StatusTS = ContactLists.Properties.messages.Export_is_completed;
			this.Invoke(new Common.VoidDelegate( EnableButtonNext ));

			this.threadIsExecuted = true;
			Common.Tools.GarbageCollect();
		}

		private void EnableButtonNext()
		{
			this.buttonNext.Enabled = true;
		}
		#endregion

		#region Buttons.EventHandler
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Stops the converter before closing; the later FormClosed call does nothing more
			// because execute is already false.
			CloseThread();
			this.Close();
		}

		private void DatabaseExportWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			CloseThread();
		}

		#endregion

		/// <summary>
		/// Errors from closing the converter are shown through ExMgr.Alert rather than thrown to
		/// the caller.
		/// </summary>
		private void CloseThread()
		{
			try
			{
				if (execute)
				{
					converter.Close();
					execute = false;
				}
			}
			catch(Exception ex)
			{
				Common.ExMgr.Alert(ex);
			}
		}

		#endregion
	}
}
