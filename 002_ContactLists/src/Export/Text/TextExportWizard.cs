/*
 * A three-step wizard exports contact rows from a DBF data source to a delimited text file, with
 * tabs "SelectFields", "TextFormat" and "Progress". Do handles the Open, Next and Prev actions for
 * whichever tab tabsHelper reports as current. The field step fills Columns. The format step edits
 * textFormat and the status flags through control handlers, and each handler rebuilds a 10-row
 * preview with ExportToText(10). The last step runs Export on a background thread, which writes
 * every matching row to FileName with ExportToText(0). Columns must be built before any preview
 * runs, so the field step has to come first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Common;
using System.Collections;
using ContactLists.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DataConversion;

namespace ContactLists.Export.Text
{
	/// <summary>
	/// Export То Text Wizard
	/// </summary>
	public class TextExportWizard : Common.WizardBase
	{
		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Status filters applied per row: code 1 counts as good, above 1 as bad, and 0 as
		/// unverified. All three start true, matching the initially checked boxes.
		/// </summary>
		bool good=true, bad=true, unverified=true;
		string selectText=string.Empty;
		public System.Windows.Forms.TextBox textBoxQual;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.TextBox textBoxOtherSep;
		public System.Windows.Forms.RadioButton radioButtonOther;
		public System.Windows.Forms.RadioButton radioButtonTab;
		public System.Windows.Forms.RadioButton radioButtonSpace;
		public System.Windows.Forms.RadioButton radioButtonSemi;
		public System.Windows.Forms.RadioButton radioButtonComma;
		public System.Windows.Forms.CheckBox checkBoxFirstRowContainFieldName;
		public System.Windows.Forms.CheckBox checkBoxHaveQ;
		private SelectFieldsBox selectFieldsBox;
		public bool execute;
		private System.Threading.Thread thread;
		public DataConversion.TextFormat textFormat;
		/// <summary>
		/// Replaced by the table overload of Open and by selectFieldsBox.Save on the field step.
		/// </summary>
		private Common.TableViewInfo tableViewInfo=List.ExportTableViewInfo.Clone();
		/// <summary>
		/// dbFileName, tableName and count below are read only when list is null.
		/// </summary>
		private ListsManager ListManager;
		private string dbFileName, tableName;
		private int count;
		private DataConversion.DataSource source;
		public System.Collections.IEnumerable records;
		public List list;
		public string FileName;
		/// <summary>
		/// Format used for the file write; the preview reads textFormat directly.
		/// </summary>
		private DataConversion.TextFormat SaveListFormat;
		/// <summary>
		/// Running count of rows read during the file write. It feeds the progress bar and the
		/// trial limit.
		/// </summary>
		private int value;
		/// <summary>
		/// Names of the visible columns, in tableViewInfo order. ExportToText uses them for both
		/// the header and the row values.
		/// </summary>
		private string [] Columns;
		private System.Windows.Forms.GroupBox groupBoxStatus;
		private System.Windows.Forms.CheckBox checkBoxUnverified;
		private System.Windows.Forms.CheckBox checkBoxBad;
		private System.Windows.Forms.CheckBox checkBoxGood;
		private System.Windows.Forms.TextBox textBoxPreview;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private System.Windows.Forms.Button buttonView;
		private ProgressBox progressBox;
		private StringWriter previewWriter;
		private StreamWriter fileWriter;

		public TextExportWizard()
		{
			InitializeComponent();
			tabsHelper = new TabsHelper( this, xtraTabControl, panel );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextExportWizard));
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.selectFieldsBox = new ContactLists.SelectFieldsBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.checkBoxUnverified = new System.Windows.Forms.CheckBox();
            this.checkBoxBad = new System.Windows.Forms.CheckBox();
            this.checkBoxGood = new System.Windows.Forms.CheckBox();
            this.textBoxPreview = new System.Windows.Forms.TextBox();
            this.textBoxQual = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxOtherSep = new System.Windows.Forms.TextBox();
            this.radioButtonOther = new System.Windows.Forms.RadioButton();
            this.radioButtonTab = new System.Windows.Forms.RadioButton();
            this.radioButtonSpace = new System.Windows.Forms.RadioButton();
            this.radioButtonSemi = new System.Windows.Forms.RadioButton();
            this.radioButtonComma = new System.Windows.Forms.RadioButton();
            this.checkBoxFirstRowContainFieldName = new System.Windows.Forms.CheckBox();
            this.checkBoxHaveQ = new System.Windows.Forms.CheckBox();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.buttonView = new System.Windows.Forms.Button();
            this.progressBox = new ContactLists.ProgressBox();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.xtraTabPage2.Controls.Add(this.textBoxPreview);
            this.xtraTabPage2.Controls.Add(this.textBoxQual);
            this.xtraTabPage2.Controls.Add(this.label1);
            this.xtraTabPage2.Controls.Add(this.groupBox1);
            this.xtraTabPage2.Controls.Add(this.checkBoxFirstRowContainFieldName);
            this.xtraTabPage2.Controls.Add(this.checkBoxHaveQ);
            this.xtraTabPage2.Font = null;
            this.xtraTabPage2.Name = "xtraTabPage2";
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.AccessibleDescription = null;
            this.groupBoxStatus.AccessibleName = null;
            resources.ApplyResources(this.groupBoxStatus, "groupBoxStatus");
            this.groupBoxStatus.BackgroundImage = null;
            this.groupBoxStatus.Controls.Add(this.checkBoxUnverified);
            this.groupBoxStatus.Controls.Add(this.checkBoxBad);
            this.groupBoxStatus.Controls.Add(this.checkBoxGood);
            this.groupBoxStatus.Font = null;
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.TabStop = false;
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
            this.checkBoxUnverified.CheckedChanged += new System.EventHandler(this.checkBoxUnverified_CheckedChanged);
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
            this.checkBoxBad.CheckedChanged += new System.EventHandler(this.checkBoxBad_CheckedChanged);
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
            this.checkBoxGood.CheckedChanged += new System.EventHandler(this.checkBoxGood_CheckedChanged);
            // 
            // textBoxPreview
            // 
            this.textBoxPreview.AccessibleDescription = null;
            this.textBoxPreview.AccessibleName = null;
            resources.ApplyResources(this.textBoxPreview, "textBoxPreview");
            this.textBoxPreview.BackgroundImage = null;
            this.textBoxPreview.Font = null;
            this.textBoxPreview.Name = "textBoxPreview";
            // 
            // textBoxQual
            // 
            this.textBoxQual.AccessibleDescription = null;
            this.textBoxQual.AccessibleName = null;
            resources.ApplyResources(this.textBoxQual, "textBoxQual");
            this.textBoxQual.BackgroundImage = null;
            this.textBoxQual.Font = null;
            this.textBoxQual.Name = "textBoxQual";
            this.textBoxQual.TextChanged += new System.EventHandler(this.textBoxQual_TextChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.textBoxOtherSep);
            this.groupBox1.Controls.Add(this.radioButtonOther);
            this.groupBox1.Controls.Add(this.radioButtonTab);
            this.groupBox1.Controls.Add(this.radioButtonSpace);
            this.groupBox1.Controls.Add(this.radioButtonSemi);
            this.groupBox1.Controls.Add(this.radioButtonComma);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxOtherSep
            // 
            this.textBoxOtherSep.AccessibleDescription = null;
            this.textBoxOtherSep.AccessibleName = null;
            resources.ApplyResources(this.textBoxOtherSep, "textBoxOtherSep");
            this.textBoxOtherSep.BackgroundImage = null;
            this.textBoxOtherSep.Font = null;
            this.textBoxOtherSep.Name = "textBoxOtherSep";
            this.textBoxOtherSep.TextChanged += new System.EventHandler(this.textBoxOtherSep_TextChanged);
            // 
            // radioButtonOther
            // 
            this.radioButtonOther.AccessibleDescription = null;
            this.radioButtonOther.AccessibleName = null;
            resources.ApplyResources(this.radioButtonOther, "radioButtonOther");
            this.radioButtonOther.BackgroundImage = null;
            this.radioButtonOther.Font = null;
            this.radioButtonOther.Name = "radioButtonOther";
            this.radioButtonOther.CheckedChanged += new System.EventHandler(this.radioButtonOther_CheckedChanged);
            // 
            // radioButtonTab
            // 
            this.radioButtonTab.AccessibleDescription = null;
            this.radioButtonTab.AccessibleName = null;
            resources.ApplyResources(this.radioButtonTab, "radioButtonTab");
            this.radioButtonTab.BackgroundImage = null;
            this.radioButtonTab.Font = null;
            this.radioButtonTab.Name = "radioButtonTab";
            this.radioButtonTab.CheckedChanged += new System.EventHandler(this.radioButtonTab_CheckedChanged);
            // 
            // radioButtonSpace
            // 
            this.radioButtonSpace.AccessibleDescription = null;
            this.radioButtonSpace.AccessibleName = null;
            resources.ApplyResources(this.radioButtonSpace, "radioButtonSpace");
            this.radioButtonSpace.BackgroundImage = null;
            this.radioButtonSpace.Font = null;
            this.radioButtonSpace.Name = "radioButtonSpace";
            this.radioButtonSpace.CheckedChanged += new System.EventHandler(this.radioButtonSpace_CheckedChanged);
            // 
            // radioButtonSemi
            // 
            this.radioButtonSemi.AccessibleDescription = null;
            this.radioButtonSemi.AccessibleName = null;
            resources.ApplyResources(this.radioButtonSemi, "radioButtonSemi");
            this.radioButtonSemi.BackgroundImage = null;
            this.radioButtonSemi.Checked = true;
            this.radioButtonSemi.Font = null;
            this.radioButtonSemi.Name = "radioButtonSemi";
            this.radioButtonSemi.TabStop = true;
            this.radioButtonSemi.CheckedChanged += new System.EventHandler(this.radioButtonSemi_CheckedChanged);
            // 
            // radioButtonComma
            // 
            this.radioButtonComma.AccessibleDescription = null;
            this.radioButtonComma.AccessibleName = null;
            resources.ApplyResources(this.radioButtonComma, "radioButtonComma");
            this.radioButtonComma.BackgroundImage = null;
            this.radioButtonComma.Font = null;
            this.radioButtonComma.Name = "radioButtonComma";
            this.radioButtonComma.CheckedChanged += new System.EventHandler(this.radioButtonComma_CheckedChanged);
            // 
            // checkBoxFirstRowContainFieldName
            // 
            this.checkBoxFirstRowContainFieldName.AccessibleDescription = null;
            this.checkBoxFirstRowContainFieldName.AccessibleName = null;
            resources.ApplyResources(this.checkBoxFirstRowContainFieldName, "checkBoxFirstRowContainFieldName");
            this.checkBoxFirstRowContainFieldName.BackgroundImage = null;
            this.checkBoxFirstRowContainFieldName.Checked = true;
            this.checkBoxFirstRowContainFieldName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFirstRowContainFieldName.Font = null;
            this.checkBoxFirstRowContainFieldName.Name = "checkBoxFirstRowContainFieldName";
            this.checkBoxFirstRowContainFieldName.CheckedChanged += new System.EventHandler(this.checkBoxFirstRowContainFieldName_CheckedChanged);
            // 
            // checkBoxHaveQ
            // 
            this.checkBoxHaveQ.AccessibleDescription = null;
            this.checkBoxHaveQ.AccessibleName = null;
            resources.ApplyResources(this.checkBoxHaveQ, "checkBoxHaveQ");
            this.checkBoxHaveQ.BackgroundImage = null;
            this.checkBoxHaveQ.Font = null;
            this.checkBoxHaveQ.Name = "checkBoxHaveQ";
            this.checkBoxHaveQ.CheckedChanged += new System.EventHandler(this.checkBoxHaveQ_CheckedChanged);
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
            this.buttonView.Font = null;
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
            // TextExportWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.Name = "TextExportWizard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TextExportWizard_FormClosed);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.groupBoxStatus.ResumeLayout(false);
            this.groupBoxStatus.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.xtraTabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#endregion Windows Form Designer generated code

		/// <summary>
		/// Exports the Addresses rows of Lists.dbfilename whose ListName equals
		/// ListManager.SelectedListName. The query uses that name, not the list argument.
		/// </summary>
		public DialogResult Open(List list, ContactLists.ListsManager listManager)
		{
			this.list=list;
			this.ListManager=listManager;
			Go("SelectFields");
			return ShowDialog(StaticLists.MainForm);
		}

		/// <summary>
		/// Exports a host program's own table of contacts instead of a list: the count rows of
		/// tableName in the database file dbFileName, with the columns of tableViewInfo. Its rows
		/// have no verification status to choose by.
		/// </summary>
		public DialogResult Open(string dbFileName, string tableName, int count, Common.TableViewInfo tableViewInfo)
		{
			this.dbFileName = dbFileName;
			this.tableName = tableName;
			this.count = count;
			this.tableViewInfo = tableViewInfo.Clone();
			// Table rows always get status 0, so only the unverified flag matters, and it stays
			// true while its box is hidden.
			groupBoxStatus.Visible = false;
			Go("SelectFields");
			return ShowDialog(StaticLists.MainForm);
		}

		protected override void Do(ActionType actionType)
		{
			try
			{
				if(tabsHelper.curTabName== "SelectFields")
				{
					switch (actionType)
					{
						case ActionType.Prev:
							break;
						case ActionType.Open:
							labelStep.Text=ContactLists.Properties.messages.Select_Exported_Fields;
							labelDescription.Text="";
							buttonPrev.Enabled=false;
							this.selectFieldsBox.Bind(tableViewInfo);
							break;
						case ActionType.Next:
							tableViewInfo=this.selectFieldsBox.Save();
							// With nothing selected, the wizard stays on this step and Columns
							// keeps its previous value.
							if(tableViewInfo.VisibleCount==0)
							{
								
								Dialogs.Warning(ContactLists.Properties.messages.Please_select_at_least_1_field);
								return;
							}

							// Example: visible flags T,F,T,T give VisibleCount 3 and Columns [c0,
							// c2, c3].
							Columns = new string[tableViewInfo.VisibleCount];
							for(int i=0,j=0; i<tableViewInfo.Count; i++)
								{
									if(tableViewInfo[i].Visible)
									{
									Columns[j]=tableViewInfo[i].Name;
									j++;
									}
								}
							
							Go("TextFormat");
							break;
					}
				}
				else //Text Format
					if(tabsHelper.curTabName== "TextFormat")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text=messages.Specify_text_format_and_statuses_to_be_exported;
							labelDescription.Text="";
							buttonPrev.Enabled=true;
							// A fresh TextFormat resets this step to the defaults each time it
							// opens. Setting the controls below raises their change handlers
							// whenever a value actually changes, and those handlers write back
							// into textFormat and rebuild the preview.
							textFormat=new TextFormat();
							checkBoxHaveQ.Checked = textFormat.HaveTextQualifier;
							textBoxQual.Text = textFormat.TextQualifier.ToString();
							checkBoxFirstRowContainFieldName.Checked = textFormat.IncludeFieldName;
							switch (textFormat.FieldSeparator)
							{
								case '\t':
									radioButtonTab.Checked = true;
									break;
								case ';':
									radioButtonSemi.Checked = true;
									break;
								case ',':
									radioButtonComma.Checked = true;
									break;
								case ' ':
									radioButtonSpace.Checked = true;
									break;
								// Any separator other than tab, semicolon, comma or space is shown
								// as Other, with its character in the text box.
								default:
									radioButtonOther.Checked = true;
									textBoxOtherSep.Text=textFormat.FieldSeparator.ToString();
									break;
							}
							textBoxPreview.Text= ExportToText(10).ToString();
							break;
						case ActionType.Next:
							SaveFileDialog fd = new SaveFileDialog();
							fd.Title="Save items";
							fd.CheckFileExists=false;
							fd.Filter = std.TextFilesFilterExt;

							// Cancelling the save dialog closes the wizard with DialogResult.OK,
							// without exporting anything.
							if(fd.ShowDialog()==DialogResult.OK)
							{
								FileName = fd.FileName;
								Go("Progress");
							}
							else
							{
								DialogResult=DialogResult.OK;
								Close();
							}
							break;
						case ActionType.Prev:
							Go("SelectFields");
							break;
					}
				}
				else //Progress
					if(tabsHelper.curTabName== "Progress")
				{
					switch (actionType)
					{
						case ActionType.Open:
							labelStep.Text=messages.Exporting;
							labelDescription.Text="";

							progressBox.StatusTS=messages.Exporting;
							// Table export uses the row count passed to Open; list export uses
							// list.GetCleanCount().
							progressBox.MaximumTS=list == null ? count : list.GetCleanCount();
							value=progressBox.ValueTS=0;
							try
							{
								buttonNext.Text=Common.WizardBase.FinishText;
								buttonNext.Enabled=false;
								buttonPrev.Enabled=false;
								buttonView.Enabled=false;
								// Lets CloseMainThread know a worker thread may be running.
								execute=true;
								
								// The worker is a background thread, so it does not keep the
								// process alive. It gets StaticLists.cultureInfo so that
								// Convert.ToString formats values with that culture.
								thread=new Thread( new ThreadStart(this.Export));
								thread.Name = "Export to Text";
								thread.IsBackground = true;
								thread.CurrentCulture = StaticLists.cultureInfo;
								thread.CurrentUICulture = StaticLists.cultureInfo;
								thread.Start();
							}
							catch(Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							break;
						// This is the Finish button, enabled again by EnableButtons once the
						// export ends.
						case ActionType.Next:
							DialogResult=DialogResult.OK;
							Close();
							break;
						case ActionType.Prev:
							Go("TextFormat");
							break;
					}
				}
			}
			catch(Exception ex)
			{
				ExMgr.Error(ex);
			}

		}

		/// <summary>
		/// With limit 0, opens FileName for overwrite and writes every matching row using
		/// SaveListFormat. With limit &gt; 0, writes at most limit rows using textFormat into a new
		/// StringWriter and returns it. Returns null when the file can't be opened or the trial
		/// limit stops the export.
		/// </summary>
		StringWriter ExportToText(int limit)
		{

			if(limit==0)
			{
				try
				{
					fileWriter = new StreamWriter(FileName,false);
				}
				catch(Exception exc)
				{
					Dialogs.ThreadSafeWarning(this,string.Format("{0} \n {1}: {2}"
						,messages.Error_opening_source_file__Please_verify_if_file_exists_or_access_permissions_
						,messages.Error
						,exc.Message));
						return null;
				}
			}
			else
			{
				previewWriter = new StringWriter();
			}
	
			// List export reads Lists.dbfilename filtered by list name; table export reads
			// dbFileName with no name.
			this.records=new DataSourceIterator();
			source= new DataConversion.DataSource(DataSourceFormat.Dbf,list == null ? dbFileName : Lists.dbfilename);
			source.ListName=list == null ? null : this.ListManager.SelectedListName;

			// TOP limits rows before the status filter, so the preview can show fewer than limit
			// data lines.
			string top = limit>0? string.Format(" TOP {0} ", limit):"";
			// Doubles single quotes, so a list named O'Neil becomes 'O''Neil' in the WHERE clause.
			string listName = source.ListName == null ? null : source.ListName.Replace("'", "''");
			source.CommandText = list == null ? string.Format("SELECT {0} * FROM {1}", top, tableName)
				: string.Format("SELECT {0} * FROM Addresses WHERE ListName = '{1}'", top, listName);

			((DataSourceIterator)records).Open(source);
			DataConversion.TextFormat Format=limit>0?textFormat:SaveListFormat;
			string sep;
			// Fixed width uses Format.Width spaces between fields, e.g. Width 3 gives "   ". The
			// fields themselves are not padded.
			if(Format.FixedWidth)
			{
				sep="";
				for(int i=0;i<Format.Width;i++)
				{
					sep+=" ";
				}
			}
			else
				sep = Format.FieldSeparator.ToString();

			string	str="";
			string q="";
			if(Format.HaveTextQualifier)
			{
				q=Format.TextQualifier.ToString();
			}

			// Header example: with qualifier " and separator ;, Columns [Name, Email] gives
			// "Name";"Email".
			if(Format.IncludeFieldName)
			{
				for(int i=0;i<Columns.Length;i++)
				{
					if(i==Columns.Length-1)
					{
						str+=q+Columns[i]+q;
					}
					else
						str+=q+Columns[i]+q+sep;		
				}
				if(limit>0)
					previewWriter.WriteLine(str);
				else
					fileWriter.WriteLine(str);
			}
			foreach(Interfaces.iFields item in records)
			{
				int status;
				// Status comes from StatusCode only for list export. DBNull or a value that can't
				// convert to an integer counts as 0.
				if(list != null && item["StatusCode"].Value!=System.DBNull.Value)
				{
					try
					{
						status=Convert.ToInt32(item["StatusCode"].Value);
					}
					catch
					{
						status=0;
					}
				}
				else
					status=0;

				// A negative status matches none of the three tests, so such a row is never
				// written.
				if((good && status==1) ||(bad&& status>1)||(unverified && status==0))
				{
					str="";
					// rowSep is cleared on the last column so the line has no trailing separator.
					string rowSep = sep;
					for(int i=0;i<Columns.Length;i++)
					{
						if(i==Columns.Length-1)
						{
							rowSep="";
						}
						if(Format.HaveTextQualifier)
						{
							str+=Format.TextQualifier +Convert.ToString(item[Columns[i]].Value)
								+Format.TextQualifier+rowSep;
						}
						else
							str+=Convert.ToString(item[Columns[i]].Value)+rowSep;
					}
					if(limit>0)
						previewWriter.WriteLine(str);
					else
						fileWriter.WriteLine(str);
				}
                // Progress counts every row read, including rows skipped by status. For example,
                // with a trial limit of 50 and saving not allowed, the export stops after the 50th
                // row read.
                if (limit == 0)
                {
                    progressBox.ValueTS = ++value;
                    if (IsLimitExceeded(value))
                    {
                        ContactLists.ListsManager.Registration.YouCantSaveMessage();
                        OnExportCompleted();
                        CloseStringConnection();
                        CloseMainThread();
                        return null;
                    }
                }
			}
			
			// Both writers are closed here; for the preview, previewWriter still holds its text after Close,
			// so ToString on the return value works.
			CloseStringConnection();
			return previewWriter;
		}

        /// <summary>
        /// Both the end of ExportToText and Export's finally call this. Closing an already closed
        /// StringWriter or StreamWriter again is permitted.
        /// </summary>
        private void CloseStringConnection()
        {
            if (previewWriter != null)
            {
                previewWriter.Close();
            }
            if (fileWriter != null)
            {
                fileWriter.Close();
            }
        }

        private bool IsLimitExceeded(int value)
        {
            if (ListsManager.Registration.CanSave==false && value >= StaticLists.TrialEmailsCount)
                return true;
            return false;
        }

		/// <summary>
		/// Runs on the worker thread started by the Progress step.
		/// </summary>
		public void Export()
		{
			try
			{
				
				progressBox.StatusTS=messages.Exporting;
				progressBox.ValueTS=0;

				// Fixes the format used for the file at the moment the export starts.
				SaveListFormat=textFormat;

				ExportToText(0);
	
			}
			catch(Exception ex)
			{
				ExMgr.Error(ex);
			}
			finally
			{
				// The file is closed after a read error or a Cancel as well.
				CloseStringConnection();
			}
			// Also reached after an exception, since the catch above does not rethrow it.
			OnExportCompleted();
		}

		private void OnExportCompleted()
		{
			progressBox.StatusTS=messages.Export_is_completed;
			// Invoke runs EnableButtons on the form's UI thread, because this method is called
			// from the worker.
			this.Invoke(new VoidDelegate(EnableButtons));
			Tools.GarbageCollect();
		}

		private void EnableButtons()
		{
			buttonNext.Enabled=true;
			buttonView.Enabled=true;
		}

		private void radioButtonSemi_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonSemi.Checked)
			{
				textFormat.FieldSeparator= ';';
				RefreshPrev();
			}
		}

		private void radioButtonTab_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonTab.Checked)
			{
				textFormat.FieldSeparator= '\t';
				RefreshPrev();
			}
		}

		private void radioButtonOther_CheckedChanged(object sender, System.EventArgs e)
		{
			// Picking Other with text already present applies that text's first character again;
			// an empty box leaves the previous separator in place.
			textBoxOtherSep.Enabled=radioButtonOther.Checked;
			// Editing the text box changes the separator; choosing Other with text already present
			// takes that text again.
			if(textBoxOtherSep.Text.Length!=0)
			{
				if(radioButtonOther.Checked)
					textFormat.FieldSeparator=textBoxOtherSep.Text[0];
				RefreshPrev();
			}
		}

		private void radioButtonComma_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonComma.Checked)
			{
				textFormat.FieldSeparator= ',';
				RefreshPrev();
			}
		}

		private void radioButtonSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonSpace.Checked)
			{
				textFormat.FieldSeparator= ' ';
				RefreshPrev();
			}
		}

		private void checkBoxFirstRowContainFieldName_CheckedChanged(object sender, System.EventArgs e)
		{
			textFormat.IncludeFieldName=checkBoxFirstRowContainFieldName.Checked;
			RefreshPrev();
		}

		private void checkBoxHaveQ_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxQual.Enabled=checkBoxHaveQ.Checked;
			// Turning the qualifier on puts " in the box, and textBoxQual_TextChanged then applies
			// it.
			if(textBoxQual.Enabled)
				textBoxQual.Text= "\"";
			textFormat.HaveTextQualifier=checkBoxHaveQ.Checked;
			RefreshPrev();
		}

		private void textBoxQual_TextChanged(object sender, System.EventArgs e)
		{
			// An empty box keeps the previous qualifier. Only the first character counts, so "ab"
			// gives 'a'.
			if(textBoxQual.Text.Length!=0)
			{
				textFormat.TextQualifier=textBoxQual.Text[0];
				RefreshPrev();
			}
		}

	

		private void checkBoxName_CheckedChanged(object sender, System.EventArgs e)
		{
		
		
		}

		private void checkBoxURL_CheckedChanged(object sender, System.EventArgs e)
		{
		
		
		}

		private void checkBoxFileName_CheckedChanged(object sender, System.EventArgs e)
		{
		
		
		}

		/// <summary>
		/// Re-queries the data source for the first 10 rows on every option change.
		/// </summary>
		private void RefreshPrev()
		{
			textBoxPreview.Text= ExportToText(10).ToString();
		}

		private void textBoxOtherSep_TextChanged(object sender, System.EventArgs e)
		{

			if(textBoxOtherSep.Text.Length!=0)
			{
				textFormat.FieldSeparator=textBoxOtherSep.Text[0];
				RefreshPrev();
			}
		}

		private void checkBoxGood_CheckedChanged(object sender, System.EventArgs e)
		{
			good=checkBoxGood.Checked;
			RefreshPrev();
		}

		private void checkBoxBad_CheckedChanged(object sender, System.EventArgs e)
		{

			bad=checkBoxBad.Checked;
			RefreshPrev();
		}

		private void checkBoxUnverified_CheckedChanged(object sender, System.EventArgs e)
		{
			unverified=checkBoxUnverified.Checked;
			RefreshPrev();
		}

		private void buttonView_Click(object sender, System.EventArgs e)
		{
			
			// Opens the exported file with the shell's default handler.
			Common.Tools.ShellExecute(FileName);
		}

		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// FormClosed calls CloseMainThread too. By then execute is false after an abort, so that
		/// second call does nothing.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			CloseMainThread();
			Close();
		}

		private void TextExportWizard_FormClosed(object sender, FormClosedEventArgs e)
		{
			CloseMainThread();
		}

        /// <summary>
        /// Aborts the worker only while execute is set and a thread exists. Exceptions from Abort
        /// are reported through ExMgr.Alert rather than thrown.
        /// </summary>
        private void CloseMainThread()
        {
            try
            {
                if (execute && (thread != null))
                {
                    thread.Abort();
                    execute = false;
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }
       
	}
}
