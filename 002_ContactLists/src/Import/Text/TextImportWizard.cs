/*
 * Imports contacts from a delimited or fixed-width text file into a contact list through a
 * four-step wizard. Open asks for a file and enters the TextFormat step, and Do then handles Open,
 * Next and Prev for whichever tab is current: TextFormat, SelectList, ImportFormat or Progress.
 * The separator and qualifier controls edit TextFr and rebuild tablePreview through ImportText and
 * GetRaw. Each step fills in the shared source object (file name, text format, list name, column
 * mapping), which an Importer consumes in the last step. The importer's events drive progressBox,
 * and cancelling or closing the form cancels a started import.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;

using Common;
using ContactLists.Properties;

using DevExpress.XtraTab;

namespace ContactLists.Import.Text
{
	public class TextImportWizard : WizardBase
	{
		private System.ComponentModel.Container components;
		private DataConversion.DataSource source;
		/// <summary>
		/// Created the first time the TextFormat step opens; the separator, qualifier and header
		/// handlers write into it, and Next hands it to source through Format.
		/// </summary>
		private DataConversion.TextFormat TextFr;
        /// <summary>
        /// Preview built by ImportText; its column names are what the ImportFormat step offers for
        /// mapping.
        /// </summary>
        private DataTable tablePreview;
		private List list;
        private Importer import;
        /// <summary>
        /// Progress counter that each importer Progress event increments; import_Started resets it
        /// to 0.
        /// </summary>
        private int value;

        public Hashtable ColumnHashTable;
        public bool MailboxAsName;
        public bool IfIsThreadStared;
        /// <summary>
        /// Set when import.Start is called; CloseThread only cancels while it is true and clears it
        /// afterwards, so a second close does not cancel again.
        /// </summary>
        public bool execute;

        private FieldMappings fieldMappings;
        private ListsManager ListManager;
        private XtraTabPage xtraTabPage1;
        public TextBox QualText;
        private DataGrid DataGridImp;
        private GroupBox groupBox1;
        public RadioButton RBtnTab;
        public TextBox OtherSep;
        public RadioButton RadioBtComma;
        public RadioButton RBtnOther;
        public RadioButton RadioBtSemi;
        public RadioButton RadioBtSpace;
        public CheckBox HaveQcheck;
        public CheckBox FirstColNameCheck;
        private Label label2;
        private XtraTabPage xtraTabPage2;
        private XtraTabPage xtraTabPage3;
        private XtraTabPage xtraTabPage4;
        private MappingBox mappingBox;
        private DataGrid dataGrid;
        private Label label1;
        private ToBox toBox;
        private Label labelFileInfo;
        private Label labelContactsInfo;
        private ProgressBox progressBox;
        /// <summary>
        /// Set only when the first preview cannot be built, so Open returns Cancel without showing
        /// the dialog.
        /// </summary>
        private bool failed;
        /// <summary>
        /// Built fresh for each import run and written to StaticLists.Log in import_Completed.
        /// </summary>
        private StringBuilder Log;

		public TextImportWizard()
		{
			InitializeComponent();

            // Created after InitializeComponent because it needs the tab control and panel to
            // exist.
            tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public DataConversion.TextFormat Format { get { return TextFr; } }

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof (TextImportWizard));
			this.xtraTabPage1 = new
			                            DevExpress.XtraTab.XtraTabPage();
			this.QualText = new System.Windows.Forms.TextBox();
			this.DataGridImp = new System.Windows.Forms.DataGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.RBtnTab = new System.Windows.Forms.RadioButton();
			this.OtherSep = new System.Windows.Forms.TextBox();
			this.RadioBtComma = new System.Windows.Forms.RadioButton();
			this.RBtnOther = new System.Windows.Forms.RadioButton();
			this.RadioBtSemi = new System.Windows.Forms.RadioButton();
			this.RadioBtSpace = new System.Windows.Forms.RadioButton();
			this.HaveQcheck = new System.Windows.Forms.CheckBox();
			this.FirstColNameCheck = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.mappingBox = new Common.MappingBox();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.label1 = new System.Windows.Forms.Label();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.toBox = new ToBox();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.labelFileInfo = new System.Windows.Forms.Label();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.progressBox = new ProgressBox();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.xtraTabControl)).BeginInit();
			this.xtraTabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.DataGridImp)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.dataGrid)).BeginInit();
			this.xtraTabPage3.SuspendLayout();
			this.xtraTabPage4.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelStep
			// 
			resources.ApplyResources(this.labelStep, "labelStep");
			// 
			// panel
			// 
			resources.ApplyResources(this.panel, "panel");
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNext
			// 
			resources.ApplyResources(this.buttonNext, "buttonNext");
			// 
			// buttonPrev
			// 
			resources.ApplyResources(this.buttonPrev, "buttonPrev");
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.SelectedTabPage =
			                    this.xtraTabPage1;
			resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
			                                                         	{
			                                                         		this.xtraTabPage1,
			                                                         		this.xtraTabPage2,
			                                                         		this.xtraTabPage3,
			                                                         		this.xtraTabPage4
			                                                         	});
			// 
			// panelButtons
			// 
			resources.ApplyResources(this.panelButtons, "panelButtons");
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.QualText);
			this.xtraTabPage1.Controls.Add(this.DataGridImp);
			this.xtraTabPage1.Controls.Add(this.groupBox1);
			this.xtraTabPage1.Controls.Add(this.HaveQcheck);
			this.xtraTabPage1.Controls.Add(this.FirstColNameCheck);
			this.xtraTabPage1.Controls.Add(this.label2);
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			// 
			// QualText
			// 
			resources.ApplyResources(this.QualText, "QualText");
			this.QualText.Name = "QualText";
			this.QualText.TextChanged += new System.EventHandler(this.QualText_TextChanged);
			// 
			// DataGridImp
			// 
			this.DataGridImp.AllowSorting = false;
			this.DataGridImp.BackgroundColor = System.Drawing.SystemColors.Window;
			this.DataGridImp.CaptionBackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.DataGridImp, "DataGridImp");
			this.DataGridImp.CaptionForeColor = System.Drawing.SystemColors.WindowText;
			this.DataGridImp.CaptionVisible = false;
			this.DataGridImp.DataMember = "";
			this.DataGridImp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DataGridImp.Name = "DataGridImp";
			this.DataGridImp.PreferredColumnWidth = 160;
			this.DataGridImp.ReadOnly = true;
			this.DataGridImp.RowHeaderWidth = 16;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.RBtnTab);
			this.groupBox1.Controls.Add(this.OtherSep);
			this.groupBox1.Controls.Add(this.RadioBtComma);
			this.groupBox1.Controls.Add(this.RBtnOther);
			this.groupBox1.Controls.Add(this.RadioBtSemi);
			this.groupBox1.Controls.Add(this.RadioBtSpace);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// RBtnTab
			// 
			resources.ApplyResources(this.RBtnTab, "RBtnTab");
			this.RBtnTab.Name = "RBtnTab";
			this.RBtnTab.CheckedChanged +=
			          new System.EventHandler(this.RBtnTab_CheckedChanged);
			// 
			// OtherSep
			// 
			resources.ApplyResources(this.OtherSep, "OtherSep");
			this.OtherSep.Name = "OtherSep";
			this.OtherSep.TextChanged += new System.EventHandler(this.tbOtherSep_TextChanged);
			// 
			// RadioBtComma
			// 
			resources.ApplyResources(this.RadioBtComma, "RadioBtComma");
			this.RadioBtComma.Name = "RadioBtComma";
			this.RadioBtComma.CheckedChanged += new System.EventHandler(this.rbComma_CheckedChanged);
			// 
			// RBtnOther
			// 
			resources.ApplyResources(this.RBtnOther, "RBtnOther");
			this.RBtnOther.Name = "RBtnOther";
			this.RBtnOther.CheckedChanged += new System.EventHandler(this.rbOther_CheckedChanged);
			// 
			// RadioBtSemi
			// 
			resources.ApplyResources(this.RadioBtSemi, "RadioBtSemi");
			this.RadioBtSemi.Checked = true;
			this.RadioBtSemi.Name = "RadioBtSemi";
			this.RadioBtSemi.TabStop = true;
			this.RadioBtSemi.CheckedChanged += new System.EventHandler(this.rbSemi_CheckedChanged);
			// 
			// RadioBtSpace
			// 
			resources.ApplyResources(this.RadioBtSpace, "RadioBtSpace");
			this.RadioBtSpace.Name = "RadioBtSpace";
			this.RadioBtSpace.CheckedChanged += new System.EventHandler(this.rbSpace_CheckedChanged);
			// 
			// HaveQcheck
			// 
			resources.ApplyResources(this.HaveQcheck, "HaveQcheck");
			this.HaveQcheck.Name = "HaveQcheck";
			this.HaveQcheck.CheckedChanged += new System.EventHandler(this.chHaveQualifier_CheckedChanged);
			// 
			// FirstColNameCheck
			// 
			resources.ApplyResources(this.FirstColNameCheck, "FirstColNameCheck");
			this.FirstColNameCheck.Name = "FirstColNameCheck";
			this.FirstColNameCheck.CheckedChanged += new System.EventHandler(this.chFirstColumn_CheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.mappingBox);
			this.xtraTabPage2.Controls.Add(this.dataGrid);
			this.xtraTabPage2.Controls.Add(this.label1);
			this.xtraTabPage2.Name = "xtraTabPage2";
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			// 
			// mappingBox
			// 
			resources.ApplyResources(this.mappingBox, "mappingBox");
			this.mappingBox.Name = "mappingBox";
			// 
			// dataGrid
			// 
			this.dataGrid.AllowSorting = false;
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.dataGrid, "dataGrid");
			this.dataGrid.CaptionForeColor = System.Drawing.SystemColors.WindowText;
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.PreferredColumnWidth = 160;
			this.dataGrid.ReadOnly = true;
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.RowHeaderWidth = 16;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add(this.toBox);
			this.xtraTabPage3.Name = "xtraTabPage3";
			resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
			// 
			// toBox
			// 
			resources.ApplyResources(this.toBox, "toBox");
			this.toBox.Name = "toBox";
			this.toBox.NewList = false;
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.Controls.Add(this.labelFileInfo);
			this.xtraTabPage4.Controls.Add(this.labelContactsInfo);
			this.xtraTabPage4.Controls.Add(this.progressBox);
			this.xtraTabPage4.Name = "xtraTabPage4";
			resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
			// 
			// labelFileInfo
			// 
			resources.ApplyResources(this.labelFileInfo, "labelFileInfo");
			this.labelFileInfo.Name = "labelFileInfo";
			// 
			// labelContactsInfo
			// 
			resources.ApplyResources(this.labelContactsInfo, "labelContactsInfo");
			this.labelContactsInfo.Name = "labelContactsInfo";
			// 
			// progressBox
			// 
			resources.ApplyResources(this.progressBox, "progressBox");
			this.progressBox.Maximum = 100;
			this.progressBox.MaximumTS = 100;
			this.progressBox.Name = "progressBox";
			this.progressBox.StatusTS = "Progress";
			this.progressBox.Value = 0;
			this.progressBox.ValueTS = 0;
			// 
			// TextImportWizard
			// 
			this.Appearance.Font = ((System.Drawing.Font) (resources.GetObject("TextImportWizard.Appearance.Font")));
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "TextImportWizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TextImportWizard_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.DataGridImp)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.xtraTabPage2.ResumeLayout(false);
			this.xtraTabPage2.PerformLayout();
			((System.ComponentModel.ISupportInitialize) (this.dataGrid)).EndInit();
			this.xtraTabPage3.ResumeLayout(false);
			this.xtraTabPage4.ResumeLayout(false);
			this.xtraTabPage4.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// A cancelled file dialog or an unreadable or empty file ends in Cancel; otherwise the
		/// dialog is shown modally and its result returned.
		/// </summary>
		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			source = new DataConversion.DataSource();
			if (SelectFile())
			{
				Go("TextFormat");
                if (!failed)
                    return ShowDialog();
			}
			Close();
			return DialogResult.Cancel;
		}

		/// <summary>
		/// Any exception thrown by a step is passed to ExMgr.Error instead of escaping to the
		/// button handler.
		/// </summary>
		protected override void Do(ActionType actionType)
		{
			try
			{
				if (tabsHelper.curTabName == "TextFormat")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text = messages.File_format;
							labelDescription.Text = messages.Specify_format_of_the_text_file;
							buttonPrev.Enabled = false;
							// The TextFormat is made when this step is first entered, with
							// IncludeFieldName false as the check box starts; coming back keeps the
							// choices that the controls still show.
							if (TextFr == null)
							{
								TextFr = new DataConversion.TextFormat();
								TextFr.IncludeFieldName = false;
							}
							// Reads only the preview rows; on failure the step sets failed and
							// returns, which Open checks.
							if (!ImportText(false))
							{
                                failed = true;
                                return;
							}
							if (tablePreview != null)
							{
								DataGridImp.SetDataBinding(tablePreview, "");
								buttonNext.Enabled = true;
							}
							else
							{
								buttonNext.Enabled = false;
							}
							break;
						case ActionType.Next:
							source.txtFormat = Format;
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
							// An empty list name shows a warning and keeps the wizard on this
							// step.
							if (toBox.ListName.Length == 0)
							{
								Dialogs.ThreadSafeWarning(this, messages.Please_enter_list_name);
								return;
							}
							// A new list is added to ListsManager.Lists at once; going back and
							// forward again with NewList set finds it there and takes it.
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
							Go("TextFormat");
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
							buttonPrev.Enabled = true;
							dataGrid.DataSource = tablePreview;
							// mappingBox edits this fieldMappings instance, and Next reads the
							// TableField values the user chose from it.
							fieldMappings = List.ImportFieldMappings.Clone();
							List<string> allFields = new List<string>();
							// Offers the preview's column names, so they reflect the header
							// checkbox setting at the time this step opens.
							for (int i = 0; i < tablePreview.Columns.Count; i++)
								allFields.Add(tablePreview.Columns[i].ColumnName);
							mappingBox.Open(fieldMappings, allFields);
							break;
						case ActionType.Next:
							// Cleared first because Prev lets the user pass through this step more
							// than once.
							source.ColumnsMapping.Clear();
							// An Email column is required; other fields are mapped only if a
							// column was chosen for them.
							if (fieldMappings["Email"].TableField.Length == 0)
							{
								Dialogs.ThreadSafeError(this, messages.Not_selected_email_column);
								return;
							}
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

                            IfIsThreadStared = false;
                            // Each entry into this step makes a new Importer and a new Log; its
                            // handlers are attached before import.Start below.
                            Log = new StringBuilder();
                            import = new Importer(source);
                            import.Progress += import_Progress;
                            import.Started += import_Started;
                            import.Completed += import_Completed;
							labelStep.Text = messages.Importing;
							labelDescription.Text = messages.Only_valid_email_addresses_will_be_imported;
							labelFileInfo.Text = string.Format("{0} {1}", messages.File_Name_, source.Name);
							// Next becomes the finish button and stays disabled until
							// import_Completed enables it through Invoke.
							buttonNext.Text = FinishText;
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
                            if (!IfIsThreadStared)
                            {
                                execute = true;
                                import.Start();
                                IfIsThreadStared = true;
                            }
							break;
						case ActionType.Next:
							list.cleanCount = false;
							DialogResult = DialogResult.OK;
							Close();
							break;
						case ActionType.Prev:
							Go("ImportFormat");
							break;
					}
					return;
				}
			}
			catch (Exception e)
			{
				ExMgr.Error(e);
			}
		}


        private void import_Progress(object sender, EventArgs e)
        {
            // Advances the bar one step per Progress event, counting up from the 0 set in
            // import_Started.
            progressBox.ValueTS = ++value;
        }

        /// <summary>
        /// Sets the progress maximum by counting non-empty physical lines. For example, a header
        /// plus 3 records and one blank line counts 4 lines, minus 1 for the header, which gives 3.
        /// A quoted value spread over two lines counts as two.
        /// </summary>
        private void import_Started(object sender, EventArgs e)
        {
            int maxRecords = 0;
            using (StreamReader sr = new StreamReader(source.Name))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length > 0)
                        maxRecords++;
                }
                sr.Close();
            }

            if (TextFr.IncludeFieldName)
                maxRecords--;
            progressBox.MaximumTS = maxRecords;
            progressBox.ValueTS = value = 0;
            progressBox.StatusTS = messages.Importing;
            Log.Append("Import from text file\r\n");
        }

        private void import_Completed(object sender, EventArgs e)
        {
            progressBox.StatusTS = messages.Import_completed;
            // Worked example: a maximum of 100 with 7 bad emails reports 93 imported contacts.
            int count = progressBox.MaximumTS - import.BadEmailsCount;
            // The label and button updates go through Invoke so they run on the form's thread.
            Invoke(new VoidStringDelegate(SetInfo), string.Format("{0} {1}", count, messages.contacts_have_been_imported));
            Invoke(new VoidDelegate(EnableButtonNext));
            Log.Append("Import finished successfully\r\n");
            StaticLists.Log.ThreadSafeAdd("Lists", "Import", Log.ToString());
            Tools.GarbageCollect();
            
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
		/// Shown over the main form; on OK it stores the path and marks the source as text, and it
		/// returns false if the user cancels.
		/// </summary>
		public bool SelectFile()
		{
			OpenFileDialog filedialog;
			filedialog = new OpenFileDialog();
			filedialog.Filter = std.TextFilesFilterExt;
			if (DialogResult.OK == filedialog.ShowDialog(StaticLists.MainForm))
			{
				source.Name = filedialog.FileName;
				source.dsFormat = DataConversion.DataSourceFormat.Text;
                return true;
			}
            return false;
		}

        /// <summary>
        /// Builds tablePreview from the file. With all false it takes the first data row plus at
        /// most 25 more, so 26 rows at most. The first record sets the column count. Shorter
        /// records leave the remaining cells empty, and values beyond that count are dropped.
        /// </summary>
        public bool ImportText(bool all)
		{
			string filename = source.Name;
			DataConversion.TextFormat format = TextFr;
			if (format == null)
			{
				Dialogs.ThreadSafeWarning(this, messages.Text_format_is_missing);
				return false;
			}
			StreamReader reader;
			try
			{
				// The true argument lets the reader pick the encoding from a byte order mark.
				reader = new StreamReader(filename, true);
			}
			catch (Exception)
			{
                Dialogs.ThreadSafeWarning(this, "Error opening source file. Please verify if file exists or access permissions.");
				return false;
			}

			// The same reader is passed by ref to every GetRaw call, so each call continues where
			// the last one stopped.
			string[] data = GetRaw(format, ref reader);
			if (data == null)
			{
                reader.Close();
                Dialogs.ThreadSafeWarning(this, messages.File_is_empty_or_invalid_file_format_);
				return false;
			}
			int columnCount = data.GetLength(0);
			format.ColumnsCount = columnCount;

			tablePreview = new DataTable("Table");
			if (format.IncludeFieldName)
			{
				for (int i = 0; i < columnCount; i++)
				{
					// Header names are compared raw, before qualifiers are stripped. A repeated
					// name gets Field plus its index, so the header Name;Email;Name gives the
					// columns Name, Email and Field2.
					bool duplicate = false;
					for (int j = 0; j < i; j++)
						if (data[j].Equals(data[i]))
							duplicate = true;
                    if (!duplicate)
                        tablePreview.Columns.Add(LeaveCommas(data[i], format.HaveTextQualifier, format.TextQualifier), Type.GetType("System.String"));
                    else
                        tablePreview.Columns.Add("Field" + i, Type.GetType("System.String"));
				}
				data = GetRaw(format, ref reader);
			}
			else
			{
				for (int i = 0; i < columnCount; i++)
					tablePreview.Columns.Add("Column" + i, Type.GetType("System.String"));
			}
			// A file holding only a header line fails here without a warning.
			if (data == null)
			{
				reader.Close();
				return false;
			}
			DataRow row = tablePreview.NewRow();
			for (int i = 0; i < columnCount; i++)
			{
				if (i < data.Length)
					row[i] = LeaveCommas(data[i], format.HaveTextQualifier, format.TextQualifier);
			}
			tablePreview.Rows.Add(row);
			int cnt = 0;
			data = GetRaw(format, ref reader);
			// cnt runs from 0 to 24 before the limit stops the loop, which adds 25 rows after the
			// first one.
			while ((cnt <= 24 || all) && data != null)
			{
				cnt++;
				row = tablePreview.NewRow();
				for (int i = 0; i < columnCount; i++)
				{
					if (i < data.Length)
						row[i] = LeaveCommas(data[i], format.HaveTextQualifier, format.TextQualifier);
				}
				tablePreview.Rows.Add(row);
				data = GetRaw(format, ref reader);
			}
			reader.Close();
			return true;
		}

        /// <summary>
        /// Compares each element with str using string equality; an empty list gives false.
        /// </summary>
        public bool Exist(ArrayList list, string str)
        {
            if (list.Count == 0)
                return false;
            foreach (string buf in list)
            {
                if (buf.Equals(str))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Rebuilds the preview after a format change; if ImportText fails, the old binding and the
        /// Next button state stay as they were.
        /// </summary>
        private void RefreshPreview()
        {
            if (!ImportText(false))
                return;
            if (tablePreview != null)
            {
                DataGridImp.SetDataBinding(tablePreview, "");
                buttonNext.Enabled = true;
            }
            else
            {
                buttonNext.Enabled = false;
            }
        }


        /// <summary>
        /// Returns the fields of the next non-blank logical record, or null at end of file.
        /// Fixed-width lines are split on a run of Width spaces, and other lines on FieldSeparator.
        /// With a qualifier set, later lines are appended while the last field is still open.
        /// </summary>
        private string[] GetRaw(DataConversion.TextFormat format, ref StreamReader rd)
        {
            string line = rd.ReadLine();
            while (line != null && line.Length == 0)
                line = rd.ReadLine();
            if (line == null)
                return null;
            string to_add;
            string[] data;
            char fieldSeparator = format.FieldSeparator;
            if (format.FixedWidth)
            {
                string splitBy = "";
                for (int i = 0; i < format.Width; i++)
                {
                    splitBy += " ";
                }
                // For example, a Width of 3 splits on exactly three spaces.
                data = SplitString(splitBy, line);

            }
            else data = line.Split(fieldSeparator);
            if (format.HaveTextQualifier)
            {
                string lastValue = data[data.Length - 1].Trim();
                if (lastValue.Length > 0)
                {
                    // For example, a;"b followed by the line c" becomes a;"bc"; the line break
                    // itself is not kept. If the file ends while a value is still open, the fields
                    // are returned as they stand.
                    while (lastValue.Length > 0 && lastValue[0] == format.TextQualifier && (lastValue[lastValue.Length - 1] != format.TextQualifier))
                    {
                        to_add = rd.ReadLine();
                        if (to_add == null)
                            return data;
                        line = line + to_add;
                        if (format.FixedWidth)
                        {
                            string splitBy = "";
                            for (int i = 0; i < format.Width; i++)
                            {
                                splitBy += " ";
                            }
                            data = SplitString(splitBy, line);
                        }
                        else
                            data = line.Split(fieldSeparator);
                        lastValue = data[data.Length - 1].Trim();
                    }
                }
                // The rejoin below runs only when the split gave more than one piece, and the last
                // piece is never joined to anything after it.
                ArrayList tempList = new ArrayList();
                if (data.Length > 1)
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        string newValue = data[i];
                        // Rejoins the pieces of a qualified value that were split on a separator
                        // inside it: "a,b" split on ',' into "a and b" becomes one piece again.
                        while (i < data.Length - 1 && newValue.Trim().Length > 0 && newValue.Trim()[0] == format.TextQualifier
                            && (newValue.Trim().Length == 1 || newValue.Trim()[newValue.Trim().Length - 1] != format.TextQualifier))
                        {
                            // Puts back the separator that the split removed, so "x;y";z on ';'
                            // gives "x;y" and z.
                            newValue += format.FieldSeparator + data[i + 1];
                            i++;
                        }
                        tempList.Add(newValue);
                    }
                    data = (string[])tempList.ToArray(typeof(string));
                }
            }
            return data;
        }

        /// <summary>
        /// Uses Delimiter as a regular expression and drops pieces equal to it. For example, with
        /// two spaces as the delimiter, ab  cd gives ab and cd, while ab    cd gives ab, an empty
        /// piece, and cd.
        /// </summary>
        private string[] SplitString(string Delimiter, string input)
        {
            Regex Reg = new Regex(Delimiter);
            string[] parts = Reg.Split(input);
            ArrayList temp = new ArrayList();
            foreach (string str in parts)
            {
                if (str != Delimiter)
                {
                    temp.Add(str);
                }
            }
            return (string[])temp.ToArray(typeof(string));
        }

        /// <summary>
        /// Strips the qualifiers only when the trimmed value starts with one and the next one is
        /// its last character. So "a,b" becomes a,b, while "say "hi"" and a lone qualifier are
        /// returned unchanged and untrimmed.
        /// </summary>
        private string LeaveCommas(string str, bool HaveTextQualifier, char TextQualifier)
        {
            string buf;
            if (HaveTextQualifier)
            {
                if (str.Trim().IndexOf(TextQualifier) == 0 && str.Trim().IndexOf(TextQualifier, 1) == str.Trim().Length - 1)
                {
                    buf = str.Trim().Remove(0, 1);
                    buf = buf.Remove(buf.Length - 1, 1);
                    return buf;
                }
            }
            return str;
        }

        #region Events

        /// <summary>
        /// Stops a running import before closing; FormClosed then finds execute cleared and does
        /// not cancel again.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseThread();
            Close();
        }

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so each separator handler acts
        /// only when its own button becomes checked.
        /// </summary>
        private void RBtnTab_CheckedChanged(object sender, EventArgs e)
        {
            if (RBtnTab.Checked)
            {
                TextFr.FieldSeparator = '\t';
                RefreshPreview();
            }
        }
        
        private void rbComma_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioBtComma.Checked)
            {
                TextFr.FieldSeparator = ',';
                RefreshPreview();
            }
        }
		
        private void rbSpace_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioBtSpace.Checked)
            {
                TextFr.FieldSeparator = ' ';
                RefreshPreview();
            }
        }
		
        private void rbSemi_CheckedChanged(object sender, EventArgs e)
        {
            if (RadioBtSemi.Checked)
            {
                TextFr.FieldSeparator = ';';
                RefreshPreview();
            }
        }

        /// <summary>
        /// This fires for both checking and unchecking. Checking it takes the character already in
        /// OtherSep as the separator again.
        /// </summary>
        private void rbOther_CheckedChanged(object sender, EventArgs e)
        {
            OtherSep.Enabled = RBtnOther.Checked;
            if (RBtnOther.Checked && OtherSep.Text.Length != 0)
            {
                TextFr.FieldSeparator = OtherSep.Text[0];
                RefreshPreview();
            }
        }
		
        /// <summary>
        /// Only the first character is used; clearing the box keeps the previous separator.
        /// </summary>
        private void tbOtherSep_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (OtherSep.Text.Length != 0)
                {
                    TextFr.FieldSeparator = OtherSep.Text[0];
                    RefreshPreview();
                }
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }
		
        /// <summary>
        /// Setting QualText to a double quote fires QualText_TextChanged when the text actually
        /// changes, which sets TextQualifier before HaveTextQualifier is updated here.
        /// </summary>
        private void chHaveQualifier_CheckedChanged(object sender, EventArgs e)
        {
            QualText.Enabled = HaveQcheck.Checked;
            if (QualText.Enabled)
            {
                QualText.Text = "\"";
            }
            TextFr.HaveTextQualifier = HaveQcheck.Checked;
            RefreshPreview();
        }
		
        /// <summary>
        /// Changing this renames the preview columns, between header-derived names and ColumnN.
        /// </summary>
        private void chFirstColumn_CheckedChanged(object sender, EventArgs e)
        {
            TextFr.IncludeFieldName = FirstColNameCheck.Checked;
            RefreshPreview();
        }

        /// <summary>
        /// An empty box keeps the previous qualifier.
        /// </summary>
        private void QualText_TextChanged(object sender, EventArgs e)
        {
            if (QualText.Text.Length != 0)
            {
                TextFr.TextQualifier = QualText.Text[0];
                RefreshPreview();
            }
        }


        #endregion


        /// <summary>
        /// Cancels only an import that was started and not already cancelled here; any error from
        /// Cancel is reported through ExMgr.Alert.
        /// </summary>
        private void CloseThread()
        {
            try
            {
                if (execute)
                {
                    import.Cancel();
                    execute = false;
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }
       
        /// <summary>
        /// Covers every way the form closes, including the window's close box and the finish
        /// button.
        /// </summary>
        private void TextImportWizard_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseThread();
        }
    }
}
