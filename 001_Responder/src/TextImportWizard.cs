/*
 * Imports contacts from a delimited text file through a three-page wizard: text format, column
 * mapping, then progress. Open picks the file and enters the first page, and Do reacts to each
 * page entry and to each Next or Prev click. On the first page, the separator and qualifier
 * controls edit TextFr, and every change rebuilds the preview table PrevTable through ImportText,
 * which reads records with GetRaw and strips qualifiers with LeaveCommas. The second page lists
 * PrevTable's columns so the user can map them to fields on the shared DataSource. The last page
 * hands that DataSource to an Importer and follows its Started, Progress and Completed events.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Common;
using ContactLists;
using DataConversion;

namespace Responder
{
	public class TextImportWizard : WizardBaseOld
	{
		#region Controls
		private System.Windows.Forms.TabPage tabPageTextFormat;
		public System.Windows.Forms.TextBox QualText;
		private System.Windows.Forms.TabPage tabPageProgress;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.TextBox OtherSep;
		public System.Windows.Forms.CheckBox HaveQcheck;
		public System.Windows.Forms.CheckBox FirstColNameCheck;
		private System.Windows.Forms.TabPage tabPageImportFormat;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbURL;
		private System.Windows.Forms.ComboBox cbName;
		private System.Windows.Forms.ComboBox cbEmail;
		private System.Windows.Forms.DataGrid DataGridImp;
		public System.Windows.Forms.RadioButton RBtnTab;
		public System.Windows.Forms.RadioButton RadioBtComma;
		public System.Windows.Forms.RadioButton RBtnOther;
		public System.Windows.Forms.RadioButton RadioBtSemi;
		public System.Windows.Forms.RadioButton RadioBtSpace;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private ContactLists.ProgressBox progressBox;
		private System.Windows.Forms.ComboBox cbStatus;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelContactsInfo;
		private System.Windows.Forms.Label labelFileInfo;
		private System.Windows.Forms.DataGrid dataGrid;
		#endregion

		#region Class fields
		/// <summary>
		/// Carries the file name, the text format and the column mapping from page to page, and is
		/// handed to the Importer on the progress page.
		/// </summary>
		private DataConversion.DataSource source;
		private DataConversion.TextFormat TextFr;
		/// <summary>
		/// Preview of the file, replaced by every ImportText call; its columns fill the combo boxes
		/// on the mapping page.
		/// </summary>
		private DataTable PrevTable;
		private Importer import;
		private Contacts contacts;
		/// <summary>
		/// Counts Progress events since the last Started event, and becomes the progress box value.
		/// </summary>
		private int value;
		public string FileName;
		
		public Hashtable ColumnHashTable;
		public bool MailboxAsName;
		public bool IfIsThreadStared;
		/// <summary>
		/// True once an import has been started; Cancel only cancels and closes the import while it
		/// is set.
		/// </summary>
		public bool execute;
		/// <summary>
		/// Set when the first preview of the file cannot be built, so Open returns Cancel instead
		/// of showing the wizard.
		/// </summary>
		private bool failed;
		#endregion



		private System.ComponentModel.Container components = null;

		public TextImportWizard()
		{
			InitializeComponent();
			
			tabsHelper = new Common.TabsHelperOld(this, tabControl, this.panel);
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public TextFormat Format
		{
			get { return TextFr; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabPageTextFormat = new System.Windows.Forms.TabPage();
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
			this.tabPageImportFormat = new System.Windows.Forms.TabPage();
			this.cbStatus = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.cbURL = new System.Windows.Forms.ComboBox();
			this.cbName = new System.Windows.Forms.ComboBox();
			this.cbEmail = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabPageProgress = new System.Windows.Forms.TabPage();
			this.labelFileInfo = new System.Windows.Forms.Label();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.progressBox = new ContactLists.ProgressBox();
			this.panel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.tabPageTextFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridImp)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tabPageImportFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.tabPageProgress.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(258, 13);
			this.buttonNext.Size = new System.Drawing.Size(75, 21);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Location = new System.Drawing.Point(182, 13);
			this.buttonPrev.Size = new System.Drawing.Size(75, 21);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(344, 13);
			this.buttonCancel.Size = new System.Drawing.Size(75, 21);
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelStep
			// 
			this.labelStep.Size = new System.Drawing.Size(342, 14);
			// 
			// panel
			// 
			this.panel.Location = new System.Drawing.Point(0, 54);
			this.panel.Size = new System.Drawing.Size(430, 249);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageTextFormat);
			this.tabControl.Controls.Add(this.tabPageImportFormat);
			this.tabControl.Controls.Add(this.tabPageProgress);
			this.tabControl.Size = new System.Drawing.Size(430, 224);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(25, 22);
			this.labelDescription.Size = new System.Drawing.Size(335, 28);
			// 
			// panelButtons
			// 
			this.panelButtons.Location = new System.Drawing.Point(0, 303);
			this.panelButtons.Size = new System.Drawing.Size(430, 44);
			// 
			// tabPageTextFormat
			// 
			this.tabPageTextFormat.Controls.Add(this.QualText);
			this.tabPageTextFormat.Controls.Add(this.DataGridImp);
			this.tabPageTextFormat.Controls.Add(this.groupBox1);
			this.tabPageTextFormat.Controls.Add(this.HaveQcheck);
			this.tabPageTextFormat.Controls.Add(this.FirstColNameCheck);
			this.tabPageTextFormat.Controls.Add(this.label2);
			this.tabPageTextFormat.Location = new System.Drawing.Point(4, 22);
			this.tabPageTextFormat.Name = "tabPageTextFormat";
			this.tabPageTextFormat.Size = new System.Drawing.Size(422, 198);
			this.tabPageTextFormat.TabIndex = 0;
			this.tabPageTextFormat.Text = "TextFormat";
			// 
			// QualText
			// 
			this.QualText.Enabled = false;
			this.QualText.Location = new System.Drawing.Point(306, 13);
			this.QualText.MaxLength = 1;
			this.QualText.Name = "QualText";
			this.QualText.Size = new System.Drawing.Size(18, 20);
			this.QualText.TabIndex = 70;
			this.QualText.Text = "\"";
			this.QualText.TextChanged += new System.EventHandler(this.QualText_TextChanged);
			// 
			// DataGridImp
			// 
			this.DataGridImp.AllowSorting = false;
			this.DataGridImp.BackgroundColor = System.Drawing.SystemColors.Window;
			this.DataGridImp.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.DataGridImp.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.DataGridImp.CaptionForeColor = System.Drawing.SystemColors.WindowText;
			this.DataGridImp.CaptionText = "File";
			this.DataGridImp.CaptionVisible = false;
			this.DataGridImp.DataMember = "";
			this.DataGridImp.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DataGridImp.Location = new System.Drawing.Point(12, 106);
			this.DataGridImp.Name = "DataGridImp";
			this.DataGridImp.PreferredColumnWidth = 160;
			this.DataGridImp.ReadOnly = true;
			this.DataGridImp.RowHeaderWidth = 16;
			this.DataGridImp.Size = new System.Drawing.Size(398, 85);
			this.DataGridImp.TabIndex = 79;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.RBtnTab);
			this.groupBox1.Controls.Add(this.OtherSep);
			this.groupBox1.Controls.Add(this.RadioBtComma);
			this.groupBox1.Controls.Add(this.RBtnOther);
			this.groupBox1.Controls.Add(this.RadioBtSemi);
			this.groupBox1.Controls.Add(this.RadioBtSpace);
			this.groupBox1.Location = new System.Drawing.Point(12, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(166, 80);
			this.groupBox1.TabIndex = 74;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Column separator";

			// 
			// RBtnTab
			// 
			this.RBtnTab.Location = new System.Drawing.Point(12, 33);
			this.RBtnTab.Name = "RBtnTab";
			this.RBtnTab.Size = new System.Drawing.Size(56, 23);
			this.RBtnTab.TabIndex = 2;
			this.RBtnTab.Text = "Tab";
			this.RBtnTab.CheckedChanged += new System.EventHandler(this.RBtnTab_CheckedChanged);
			// 
			// OtherSep
			// 
			this.OtherSep.Enabled = false;
			this.OtherSep.Location = new System.Drawing.Point(62, 56);
			this.OtherSep.MaxLength = 1;
			this.OtherSep.Name = "OtherSep";
			this.OtherSep.Size = new System.Drawing.Size(18, 20);
			this.OtherSep.TabIndex = 7;
			this.OtherSep.TextChanged += new System.EventHandler(this.OtherSep_TextChanged);
			// 
			// RadioBtComma
			// 
			this.RadioBtComma.Location = new System.Drawing.Point(92, 11);
			this.RadioBtComma.Name = "RadioBtComma";
			this.RadioBtComma.Size = new System.Drawing.Size(64, 27);
			this.RadioBtComma.TabIndex = 4;
			this.RadioBtComma.Text = "Comma";
			this.RadioBtComma.CheckedChanged += new System.EventHandler(this.RadioBtComma_CheckedChanged);
			// 
			// RBtnOther
			// 
			this.RBtnOther.Location = new System.Drawing.Point(12, 54);
			this.RBtnOther.Name = "RBtnOther";
			this.RBtnOther.Size = new System.Drawing.Size(56, 22);
			this.RBtnOther.TabIndex = 6;
			this.RBtnOther.Text = "Other";
			this.RBtnOther.CheckedChanged += new System.EventHandler(this.RBtnOther_CheckedChanged);
			// 
			// RadioBtSemi
			// 
			this.RadioBtSemi.Checked = true;
			this.RadioBtSemi.Location = new System.Drawing.Point(12, 13);
			this.RadioBtSemi.Name = "RadioBtSemi";
			this.RadioBtSemi.Size = new System.Drawing.Size(75, 22);
			this.RadioBtSemi.TabIndex = 3;
			this.RadioBtSemi.TabStop = true;
			this.RadioBtSemi.Text = "Semicolon";
			this.RadioBtSemi.CheckedChanged += new System.EventHandler(this.RadioBtSemi_CheckedChanged);
			// 
			// RadioBtSpace
			// 
			this.RadioBtSpace.Location = new System.Drawing.Point(92, 33);
			this.RadioBtSpace.Name = "RadioBtSpace";
			this.RadioBtSpace.Size = new System.Drawing.Size(56, 23);
			this.RadioBtSpace.TabIndex = 5;
			this.RadioBtSpace.Text = "Space";
			this.RadioBtSpace.CheckedChanged += new System.EventHandler(this.RadioBtSpace_CheckedChanged);
			// 
			// HaveQcheck
			// 
			this.HaveQcheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.HaveQcheck.Location = new System.Drawing.Point(194, 15);
			this.HaveQcheck.Name = "HaveQcheck";
			this.HaveQcheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.HaveQcheck.Size = new System.Drawing.Size(118, 15);
			this.HaveQcheck.TabIndex = 69;
			this.HaveQcheck.Text = "Have text qualifier";
			this.HaveQcheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.HaveQcheck.CheckedChanged += new System.EventHandler(this.HaveQcheck_CheckedChanged);
			// 
			// FirstColNameCheck
			// 
			this.FirstColNameCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.FirstColNameCheck.Location = new System.Drawing.Point(194, 37);
			this.FirstColNameCheck.Name = "FirstColNameCheck";
			this.FirstColNameCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.FirstColNameCheck.Size = new System.Drawing.Size(178, 15);
			this.FirstColNameCheck.TabIndex = 71;
			this.FirstColNameCheck.Text = "First row contains field names";
			this.FirstColNameCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.FirstColNameCheck.CheckedChanged += new System.EventHandler(this.FirstColNameCheck_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 93);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 82;
			this.label2.Text = "Data";
			// 
			// tabPageImportFormat
			// 
			this.tabPageImportFormat.Controls.Add(this.cbStatus);
			this.tabPageImportFormat.Controls.Add(this.label6);
			this.tabPageImportFormat.Controls.Add(this.dataGrid);
			this.tabPageImportFormat.Controls.Add(this.cbURL);
			this.tabPageImportFormat.Controls.Add(this.cbName);
			this.tabPageImportFormat.Controls.Add(this.cbEmail);
			this.tabPageImportFormat.Controls.Add(this.label4);
			this.tabPageImportFormat.Controls.Add(this.label3);
			this.tabPageImportFormat.Controls.Add(this.label5);
			this.tabPageImportFormat.Controls.Add(this.label1);
			this.tabPageImportFormat.Location = new System.Drawing.Point(4, 22);
			this.tabPageImportFormat.Name = "tabPageImportFormat";
			this.tabPageImportFormat.Size = new System.Drawing.Size(422, 198);
			this.tabPageImportFormat.TabIndex = 3;
			this.tabPageImportFormat.Text = "ImportFormat";
			// 
			// cbStatus
			// 
			this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStatus.Location = new System.Drawing.Point(196, 26);
			this.cbStatus.Name = "cbStatus";
			this.cbStatus.Size = new System.Drawing.Size(160, 21);
			this.cbStatus.TabIndex = 82;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(194, 13);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 13);
			this.label6.TabIndex = 83;
			this.label6.Text = "Subscribtion Status field";
			// 
			// dataGrid
			// 
			this.dataGrid.AllowSorting = false;
			this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.dataGrid.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.dataGrid.CaptionForeColor = System.Drawing.SystemColors.WindowText;
			this.dataGrid.CaptionText = "File";
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Location = new System.Drawing.Point(12, 106);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.PreferredColumnWidth = 160;
			this.dataGrid.ReadOnly = true;
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.RowHeaderWidth = 16;
			this.dataGrid.Size = new System.Drawing.Size(398, 85);
			this.dataGrid.TabIndex = 80;
			// 
			// cbURL
			// 
			this.cbURL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbURL.Location = new System.Drawing.Point(196, 67);
			this.cbURL.Name = "cbURL";
			this.cbURL.Size = new System.Drawing.Size(160, 21);
			this.cbURL.TabIndex = 15;
			// 
			// cbName
			// 
			this.cbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbName.Location = new System.Drawing.Point(12, 67);
			this.cbName.Name = "cbName";
			this.cbName.Size = new System.Drawing.Size(160, 21);
			this.cbName.TabIndex = 14;
			// 
			// cbEmail
			// 
			this.cbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEmail.Location = new System.Drawing.Point(12, 26);
			this.cbEmail.Name = "cbEmail";
			this.cbEmail.Size = new System.Drawing.Size(160, 21);
			this.cbEmail.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 13);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(106, 13);
			this.label4.TabIndex = 17;
			this.label4.Text = "Email field (Required)";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 13);
			this.label3.TabIndex = 16;
			this.label3.Text = "Name field";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(194, 54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(42, 13);
			this.label5.TabIndex = 18;
			this.label5.Text = "Url field";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 93);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 81;
			this.label1.Text = "Data";
			// 
			// tabPageProgress
			// 
			this.tabPageProgress.Controls.Add(this.labelFileInfo);
			this.tabPageProgress.Controls.Add(this.labelContactsInfo);
			this.tabPageProgress.Controls.Add(this.progressBox);
			this.tabPageProgress.Location = new System.Drawing.Point(4, 22);
			this.tabPageProgress.Name = "tabPageProgress";
			this.tabPageProgress.Size = new System.Drawing.Size(422, 198);
			this.tabPageProgress.TabIndex = 2;
			this.tabPageProgress.Text = "Progress";
			// 
			// labelFileInfo
			// 
			this.labelFileInfo.AutoSize = true;
			this.labelFileInfo.Location = new System.Drawing.Point(16, 28);
			this.labelFileInfo.Name = "labelFileInfo";
			this.labelFileInfo.Size = new System.Drawing.Size(0, 13);
			this.labelFileInfo.TabIndex = 2;
			// 
			// labelContactsInfo
			// 
			this.labelContactsInfo.AutoSize = true;
			this.labelContactsInfo.Location = new System.Drawing.Point(14, 123);
			this.labelContactsInfo.Name = "labelContactsInfo";
			this.labelContactsInfo.Size = new System.Drawing.Size(0, 13);
			this.labelContactsInfo.TabIndex = 1;
			// 
			// progressBox
			// 
			this.progressBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.progressBox.Location = new System.Drawing.Point(16, 56);
			this.progressBox.Maximum = 100;
			this.progressBox.MaximumTS = 100;
			this.progressBox.Name = "progressBox";
			this.progressBox.Size = new System.Drawing.Size(390, 63);
			this.progressBox.StatusTS = "Progress";
			this.progressBox.TabIndex = 0;
			this.progressBox.Value = 0;
			this.progressBox.ValueTS = 0;
			// 
			// TextImportWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(430, 347);
			this.Name = "TextImportWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Text Import Wizard";
			this.panel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.tabPageTextFormat.ResumeLayout(false);
			this.tabPageTextFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DataGridImp)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPageImportFormat.ResumeLayout(false);
			this.tabPageImportFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.tabPageProgress.ResumeLayout(false);
			this.tabPageProgress.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns Cancel if no file is picked or the first page fails to load its preview;
		/// otherwise returns the result of the modal dialog.
		/// </summary>
		public DialogResult Open(Contacts contacts)
		{
			this.contacts = contacts;
			source = new DataSource();
			if(SelectFile())
			{
				this.Go("TextFormat");
				if(!failed)
					return ShowDialog();
			}
			
			Close();
			return DialogResult.Cancel;
			
		}

		/// <summary>
		/// Handles page entry (None) and Next or Prev for the current tab; any exception is handed
		/// to ExMgr.Error.
		/// </summary>
		protected override void Do(Common.WizardBaseOld.ActionType actionType)
		{
			try
			{
				if(this.tabsHelper.curTabName == "TextFormat")
				{
					switch(actionType)
					{
						case ActionType.None:
							labelStep.Text = "File format";
							labelDescription.Text = "Specify format of the text file";
							buttonPrev.Enabled = false;
							// The format is made when this page is first entered, starting with no
							// header row; coming back keeps the choices that the controls still show.
							if(TextFr == null)
							{
								TextFr = new TextFormat();
								TextFr.IncludeFieldName = false;
							}
							// Reads only a preview here, not the whole file, so this page stays
							// quick.
							if(!ImportText(false))
							{
								failed = true;
								return;
							}
							if(PrevTable != null)
							{
								DataGridImp.SetDataBinding(PrevTable, "");
								buttonNext.Enabled = true;
							}
							else
								buttonNext.Enabled = false;

							break;

						case ActionType.Next:
							// The format object itself is stored, so later changes to TextFr also
							// reach the source.
							source.txtFormat = Format;
							Go("ImportFormat");
							break;
					}
				}
				else if(this.tabsHelper.curTabName == "ImportFormat")
				{
					switch(actionType)
					{
						case ActionType.None:
							labelStep.Text = "Select fields";
							labelDescription.Text = "Please specify what fields contain Email, Name and Url of recipient.";
							buttonPrev.Enabled = true;

							dataGrid.DataSource = PrevTable;
							
							cbEmail.Items.Clear();
							cbName.Items.Clear();
							cbURL.Items.Clear();
							cbStatus.Items.Clear();
							cbEmail.Text = cbName.Text = cbURL.Text = cbStatus.Text = "";

							cbName.Items.Add("");
							cbURL.Items.Add("");
							cbStatus.Items.Add("");

							// The email list has no blank entry, so column i sits at index i; the
							// other lists start with a blank, so column i sits at i + 1. For
							// example, with columns Email and Name, Name is selected at index 2 in
							// cbName.
							for(int i = 0; i < PrevTable.Columns.Count; i++)
							{
								cbEmail.Items.Add(PrevTable.Columns[i]);
								cbName.Items.Add(PrevTable.Columns[i]);
								cbURL.Items.Add(PrevTable.Columns[i]);
								cbStatus.Items.Add(PrevTable.Columns[i]);
							}
							// With a single column, that column is preselected as the email field;
							// a column literally named Email overrides this below.
							if(PrevTable.Columns.Count == 1)
								cbEmail.SelectedIndex = 0;
							if(PrevTable.Columns.Contains("Email"))
							{
								cbEmail.SelectedIndex = PrevTable.Columns.IndexOf("Email");
							}
							
							if(PrevTable.Columns.Contains("Name"))
							{
								cbName.SelectedIndex = PrevTable.Columns.IndexOf("Name") + 1;
							}
							else
								cbName.SelectedIndex = 0;

							if(PrevTable.Columns.Contains("Url"))
							{
								cbURL.SelectedIndex = PrevTable.Columns.IndexOf("Url") + 1;
							}
							else
								cbURL.SelectedIndex = 0;

							if(PrevTable.Columns.Contains("SubscribtionStatus"))
								cbStatus.SelectedIndex = PrevTable.Columns.IndexOf("SubscribtionStatus") + 1;
							else
								cbStatus.SelectedIndex = 0;


							break;
						case ActionType.Prev:
							base.Go("TextFormat");
							break;

						case ActionType.Next:
							// The mapping is rebuilt from scratch each time, so going back and
							// changing choices leaves no stale entries.
							source.ColumnsMapping.Clear();
							// Without an email column the wizard stays on this page and only shows
							// an error.
							if(cbEmail.Text.Equals(""))
							{
								Dialogs.ThreadSafeError(this, "Not selected email column");
								return;
							}
							source.ColumnsMapping.Add("Email", cbEmail.SelectedItem.ToString());
							if(!cbName.Text.Equals(""))
								source.ColumnsMapping.Add("Name", cbName.SelectedItem.ToString());
							if(!cbStatus.Text.Equals(""))
								source.ColumnsMapping.Add("SubscriptionStatus", cbStatus.SelectedItem.ToString());
							Go("Progress");
							break;
					}
				}
				else if(this.tabsHelper.curTabName == "Progress")
				{
					switch(actionType)
					{
						case ActionType.None:
							
							// The Importer is created fresh each time the page is entered, with
							// handlers attached before Start so that Started sets the maximum
							// first.
							this.IfIsThreadStared = false;
							import = new Importer(source);
							import.contacts = contacts;
							import.Progress += new System.EventHandler(import_Progress);
							import.Started += new System.EventHandler(import_Started);
							import.Completed += new System.EventHandler(import_Completed);
							
							labelStep.Text = "Importing";
							labelDescription.Text = "Only valid email addresses will be imported";
							labelFileInfo.Text = string.Format("File Name: {0}", source.Name);
							buttonNext.Text = WizardBaseOld.FinishText;
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
							if(this.IfIsThreadStared == false)
							{
								this.execute = true;
								import.Start();
								this.IfIsThreadStared = true;
							}
							break;
						// Finish closes the dialog with OK after the import has completed and
						// re-enabled the button.
						case ActionType.Next:
							DialogResult = DialogResult.OK;
							Close();
							break;

						case ActionType.Prev:
							base.Go("ImportFormat");
						break;
						default:
							return;
					}
				}
			}
			catch(Exception ex)
			{
				ExMgr.Error(ex);
			}
		}
		private void import_Progress(object sender, System.EventArgs e)
		{
			progressBox.ValueTS = ++this.value;
		}
		private void import_Started(object sender, System.EventArgs e)
		{
			// The progress maximum is the count of non-empty lines, minus one for a header row; 11
			// such lines with a header give 10. A qualified value spread over several lines counts
			// once for each of its lines.
			int lines = 0;
			using(StreamReader reader = new StreamReader(source.Name))
			{
				string str;
				while((str = reader.ReadLine()) != null)
				{
					if(str.Length > 0)
						lines++;
				}
				reader.Close();
			}
			if(TextFr.IncludeFieldName)
				--lines;

			progressBox.MaximumTS = lines;
			progressBox.ValueTS = value = 0;
			progressBox.StatusTS = "Importing...";
		}

		private void import_Completed(object sender, System.EventArgs e)
		{
			progressBox.StatusTS = "Import completed";
			// Rows counted as lines minus rejected addresses; 10 lines with 2 bad emails report 8
			// imported.
			int imported = progressBox.MaximumTS - import.BadEmailsCount;
			// Invoke runs these control changes on the form's thread and waits for them.
			this.Invoke(new VoidDelegate(EnableButtonNext));
			this.Invoke(new VoidStringDelegate(SetInfo), new Object[1]{string.Format("{0} contacts have been imported", imported)});
			Common.Tools.GarbageCollect();
		}
		private void EnableButtonNext()
		{
			buttonNext.Enabled = true;
			labelContactsInfo.Visible = true;
			labelFileInfo.Visible = true;
		}
		private void SetInfo(string text)
		{
			labelContactsInfo.Text = text;
		}
		/// <summary>
		/// Records the chosen path and marks the source as text; returns false if the dialog is
		/// dismissed.
		/// </summary>
		public bool SelectFile()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Text files (*.txt)|*.txt|Lists (*.lst)|*.lst|Comma separated (*.csv)|*.csv|All files (*.*)|*.*";
			if(DialogResult.OK == dlg.ShowDialog())
			{
				source.Name = dlg.FileName;
				source.dsFormat = DataSourceFormat.txt;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Builds PrevTable from the file: first the header row or the first record, then data
		/// rows. With all false, it stops after 26 data rows (the first row plus 25 in the loop).
		/// Returns false if the format is missing, the file cannot be opened, or no data record
		/// exists.
		/// </summary>
		public bool ImportText(bool all)
		{
			string path = this.source.Name;
			TextFormat format = TextFr;
			
			StreamReader rd = null;

			if(format == null)
			{
				Dialogs.ThreadSafeWarning(this, "Text format is missing");
				return false;
			}
			try
			{
				// The true argument lets the reader pick the encoding from a byte order mark.
				rd = new StreamReader(path, true);
			}
			catch(Exception)
			{
				Dialogs.ThreadSafeWarning(this, "Error opening source file. Please verify if file exists or access permissions.");
				return false;
			}

			// let's read the first record (use column first field name as default if exists)
			string[] data = GetRaw(format, ref rd);
			if(data == null)
			{
				rd.Close();
				Dialogs.ThreadSafeWarning(this, "File is empty or invalid file format!");
				return false;
			}
			
			// now that we know the number of fields, let's create a table on the fly based upon our text format
			int columns = data.GetLength(0);
			
			// The field count of the first record sets the column count for every row.
			format.ColumnsCount = columns;
			PrevTable = new DataTable("Table");
			
			if(format.IncludeFieldName)
			{
				for(int i = 0; i < columns; i++)
				{
					// Names are compared before qualifiers are stripped; a repeated name becomes
					// "Field" plus its index, so the header A;B;A gives A, B, Field2.
					bool duplicate = false;	//2 field names exists
					for(int j = 0; j < i; j++)
					{
						if(data[j].Equals(data[i]))
							duplicate = true;
					}
					if(!duplicate)
						PrevTable.Columns.Add(LeaveCommas(data[i],format.HaveTextQualifier,format.TextQualifier), System.Type.GetType("System.String"));
					else
					{
						PrevTable.Columns.Add("Field" + i, System.Type.GetType("System.String"));
					}
				}
				data = GetRaw(format, ref rd);	//get the first data record
			}
			else	// first row is data, not a column name
				for(int i = 0; i < columns; i++)
					PrevTable.Columns.Add("Column"+i, System.Type.GetType("System.String"));

			// A file holding only a header row ends here, without a warning.
			if(data == null)
			{
				rd.Close();
				return false;
			}
			DataRow row = PrevTable.NewRow();

			// assumes that all rows have all delimiters
			for(int i = 0; i < columns; i++)
			{
				// Short records leave their trailing cells empty, and fields beyond the column
				// count are dropped.
				if(i < data.Length)
					row[i] = LeaveCommas(data[i],format.HaveTextQualifier, format.TextQualifier);
			}
			PrevTable.Rows.Add(row);
			int k = 0;
			data = GetRaw(format, ref rd);
			while((k <= 24 || all) && data != null)
			{
				k++;
				row = PrevTable.NewRow();
	
				for(int i = 0; i < columns; i++)
				{
					if(i < data.Length)
						row[i] = LeaveCommas(data[i],format.HaveTextQualifier, format.TextQualifier);
				}
				PrevTable.Rows.Add(row);
				data = GetRaw(format, ref rd);
			}
			rd.Close();
			return true;
		}
		public bool Exist(ArrayList list, string str)
		{
			if(list.Count == 0)
			{
				return false;
			}
			foreach(string itr in list)	
				if(itr.Equals(str))
				{
					return true;
				}
			return false;
		}

		/// <summary>
		/// Rebuilds the preview after a format change; if ImportText fails, the grid keeps its
		/// previous binding.
		/// </summary>
		private void RefreshPrev()
		{
			if(!ImportText(false))
				return;
			if(PrevTable != null)
			{
				DataGridImp.SetDataBinding(PrevTable, "");
				buttonNext.Enabled = true;
			}
			else
				buttonNext.Enabled = false;
		}
		/// <summary>
		/// Returns the fields of the next non-blank record, or null at end of file. When a
		/// qualifier is set, it first pulls in following lines while the last field is still open,
		/// then rejoins fields that were split inside a qualified value.
		/// </summary>
		private string[] GetRaw(TextFormat format, ref StreamReader rd)
		{
			string str = rd.ReadLine();
			while(str != null && str.Length == 0)
				str = rd.ReadLine();
			if(str == null)
				return null;
			
			string nextline;
			string[] data;
			char[] space = {format.FieldSeparator};
			
			// In fixed-width mode the delimiter is a run of Width spaces used as a regex; spaces
			// are literal in that pattern.
			if(format.FixedWidth)
			{
				string splitBy = "";

				for(int i = 0; i < format.Width; i++)
					splitBy += @" ";
				data = this.SplitString(splitBy, str);
				
			}
			else
				data = str.Split(space);
			if(format.HaveTextQualifier)
			{
				// A last field that starts with the qualifier but does not end with it continues
				// on the next line, and that line is appended with no line break. For example,
				// a;"b followed by c" becomes a;"bc".
				string lastValue = data[data.Length - 1].Trim();
				if(!lastValue.Equals(""))
					while(lastValue.Length > 0 && lastValue[0] == format.TextQualifier && lastValue[lastValue.Length - 1] != format.TextQualifier)
					{
					nextline = rd.ReadLine();
						// At end of file, the open record is returned as split so far.
						if(nextline == null)
							return data;
						
						str += nextline;
						if(format.FixedWidth)
						{
							string splitBy = "";
		
							for(int i = 0; i < format.Width; i++)
								splitBy += @" ";
							data = this.SplitString(splitBy, str);
				
						}
						else
							data = str.Split(space);
						lastValue = data[data.Length - 1].Trim();
					}
				ArrayList rawData = new ArrayList();
				if(data.Length > 1)
				{
					for(int i = 0; i < data.Length; i++)
					{
						string tmp = data[i];
						// This rejoins the pieces of a qualified value that were split on a
						// separator inside it: while a piece starts with the qualifier and does not
						// end with it, the next piece is glued back with the separator. For example,
						// "x,y" split on ',' into "x and y" becomes "x,y" again.
						while(i < data.Length - 1 && tmp.Trim().Length > 0 && tmp.Trim()[0] == format.TextQualifier && (tmp.Trim().Length == 1 || tmp.Trim()[tmp.Trim().Length - 1] != format.TextQualifier))
						{
							tmp += format.FieldSeparator + data[i + 1];
							i++;
						}
						rawData.Add(tmp);
					}
					data = (string[])rawData.ToArray(typeof(string));
				}
			}
			return data;
		}
		/// <summary>
		/// Splits by the regex and drops any piece equal to the delimiter text; empty pieces are
		/// kept. With a two-space delimiter, "a    b" gives "a", "", "b".
		/// </summary>
		private string[] SplitString(string Delimiter, string input)
		{
			System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Delimiter);
			string[] strArr = reg.Split(input);
			ArrayList arrLi = new ArrayList();

			foreach(string item in strArr)
				if(item!=Delimiter)
					arrLi.Add(item);
			return (string[])arrLi.ToArray(typeof(string));
		}
		/// <summary>
		/// Removes one qualifier from each end when the trimmed value starts with it and its next
		/// occurrence is the last character. "x,y" in double quotes gives x,y, while a value like
		/// "a"b" is returned unchanged. A stripped value comes back trimmed; any other value comes
		/// back untouched.
		/// </summary>
		private string LeaveCommas(string str, bool HaveTextQualifier, char TextQualifier) 
		{
			string newStr = "";
			// For a value that is just one qualifier, IndexOf from index 1 returns -1 while Length
			// - 1 is 0, so it is kept as it is.
			if(HaveTextQualifier && str.Trim().IndexOf(TextQualifier) == 0 && str.Trim().IndexOf(TextQualifier,1) == str.Trim().Length - 1)
			{
				newStr = str.Trim().Remove(0,1);
				newStr = newStr.Remove(newStr.Length - 1,1);
				return newStr;
			}

			return str;
		}
		#region Buttons And changed events
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if(this.execute )
			{
				import.Cancel();
				this.execute = false;
				Close();
			}
		}
		/// <summary>
		/// CheckedChanged fires for both the radio button being cleared and the one being set; only
		/// the newly checked button changes the separator and refreshes the preview.
		/// </summary>
		private void RBtnTab_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RBtnTab.Checked)
			{
				TextFr.FieldSeparator = '\t';
				RefreshPrev();
			}
		}
		private void RadioBtComma_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioBtComma.Checked)
			{
				TextFr.FieldSeparator = ',';
				RefreshPrev();
			}
		}
		private void RadioBtSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioBtSpace.Checked)
			{
				TextFr.FieldSeparator = ' ';
				RefreshPrev();
			}
		}
		private void RadioBtSemi_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RadioBtSemi.Checked)
			{
				TextFr.FieldSeparator = ';';
				RefreshPrev();
			}
		}
		private void RBtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			OtherSep.Enabled = RBtnOther.Checked;
			// Choosing Other takes the character already typed, if any; one typed later is taken
			// in OtherSep_TextChanged.
			if(RBtnOther.Checked && OtherSep.Text.Length != 0)
			{
				TextFr.FieldSeparator = OtherSep.Text[0];
				RefreshPrev();
			}
		}
		/// <summary>
		/// Only the first character counts, since MaxLength is 1; clearing the box keeps the
		/// previous separator.
		/// </summary>
		private void OtherSep_TextChanged(object sender, System.EventArgs e)
		{
			try{
				if(OtherSep.Text.Length != 0)
				{
					TextFr.FieldSeparator = OtherSep.Text[0];
					RefreshPrev();
				}
			}
			catch(Exception ex)
			{
				ExMgr.Error(ex);
			}
		}
		private void HaveQcheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning the qualifier on resets it to a double quote, which fires
			// QualText_TextChanged only if the text actually changes. The preview is rebuilt in
			// either case.
			QualText.Enabled = HaveQcheck.Checked;
			if(QualText.Enabled)
				QualText.Text = "\"";
			TextFr.HaveTextQualifier = HaveQcheck.Checked;
			RefreshPrev();
		}
		private void FirstColNameCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling the header row changes whether PrevTable's first record becomes column
			// names or data.
			TextFr.IncludeFieldName = FirstColNameCheck.Checked;
			RefreshPrev();
		}
		private void QualText_TextChanged(object sender, System.EventArgs e)
		{
			if(QualText.Text.Length != 0)
			{
				TextFr.TextQualifier = QualText.Text[0];
				RefreshPrev();
			}
		}
		#endregion
	}
}
