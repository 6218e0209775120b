/*
 * A modal dialog that searches the currently selected contact list by one column. Open fills the
 * column dropdown, hides two toolbar items of the embedded list box, binds the list with an empty
 * condition and then blocks in ShowDialog. Clicking the search button copies the trimmed text and
 * chosen column into the public fields and rejects empty text. Otherwise Search turns them into a
 * condition string and rebinds the list with it, refreshing the row count in the status bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Common;
using DevExpress.XtraBars;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Summary description for SearchEmailDlg.
	/// </summary>
	public class SearchEmailDlg : XtraForm
	{
        /// <summary>
        /// Passed unchanged to the embedded list box on every bind and never assigned here, so the
        /// code that opens the dialog supplies it.
        /// </summary>
        public ContactListsBox contactListsBox;

        /// <summary>
        /// Trimmed text from the last click of the search button; it is overwritten even when the
        /// text turns out empty and the search is refused.
        /// </summary>
        public string text = "";
        /// <summary>
        /// Column name from the dropdown used in the last search; it goes into the condition string
        /// as-is.
        /// </summary>
        public string field = "";

		private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label labelField;
		private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label label1;
        private StatusBar statusBar;
        private StatusBarPanel statusBarPanelInfo;
        private StatusBarPanel statusBarPanelCount;
        private ContactListBox contactListBoxSearch;
        private SimpleButton buttonSearch;
        private CheckEdit checkBoxExactMatch;
        private ComboBoxEdit comboBoxFields;
        private TextEdit textBoxText;
        private System.ComponentModel.IContainer components;

		public SearchEmailDlg()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchEmailDlg));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.labelText = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanelInfo = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelCount = new System.Windows.Forms.StatusBarPanel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.labelField = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSearch = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxExactMatch = new DevExpress.XtraEditors.CheckEdit();
            this.textBoxText = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxFields = new DevExpress.XtraEditors.ComboBoxEdit();
            this.contactListBoxSearch = new ContactLists.ContactListBox();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCount)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxExactMatch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFields.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.contactListBoxSearch);
            this.panelMain.Controls.Add(this.statusBar);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelInfo,
            this.statusBarPanelCount});
            this.statusBar.ShowPanels = true;
            // 
            // statusBarPanelInfo
            // 
            this.statusBarPanelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            resources.ApplyResources(this.statusBarPanelInfo, "statusBarPanelInfo");
            // 
            // statusBarPanelCount
            // 
            this.statusBarPanelCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            resources.ApplyResources(this.statusBarPanelCount, "statusBarPanelCount");
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.comboBoxFields);
            this.panelTop.Controls.Add(this.textBoxText);
            this.panelTop.Controls.Add(this.checkBoxExactMatch);
            this.panelTop.Controls.Add(this.buttonSearch);
            this.panelTop.Controls.Add(this.labelField);
            this.panelTop.Controls.Add(this.labelText);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // labelField
            // 
            resources.ApplyResources(this.labelField, "labelField");
            this.labelField.Name = "labelField";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Image = global::ContactLists.Properties.Resources.Search;
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // checkBoxExactMatch
            // 
            resources.ApplyResources(this.checkBoxExactMatch, "checkBoxExactMatch");
            this.checkBoxExactMatch.Name = "checkBoxExactMatch";
            this.checkBoxExactMatch.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            // 
            // comboBoxFields
            // 
            resources.ApplyResources(this.comboBoxFields, "comboBoxFields");
            this.comboBoxFields.Name = "comboBoxFields";
            this.comboBoxFields.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxFields.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // contactListBoxSearch
            // 
            resources.ApplyResources(this.contactListBoxSearch, "contactListBoxSearch");
            this.contactListBoxSearch.Name = "contactListBoxSearch";
            // 
            // SearchEmailDlg
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchEmailDlg";
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelCount)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxExactMatch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxFields.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public void Open()
        {
            InitToolBar();
            // Clearing first means a second Open on the same instance doesn't list every column
            // twice.
            comboBoxFields.Properties.Items.Clear();
            comboBoxFields.Properties.Items.AddRange(new string[] {
            "Email",
            "Name",
            "URL",
            "Company",
            "Office",
            "Department",
            "JobTitle",
            "Title",
            "FirstName",
            "MiddleName",
            "LastName",
            "Country",
            "State",
            "Zip",
            "City",
            "Address",
            "Phone",
            "Fax",
            "File",
            "StatusName",
            "SMTPServer",
            "SMTPServerReply",
            "Log",
            "Comments",

            "Mobile",
            "Industry"
            });

            // Index 0 is "Email", so searches default to that column, and the click handler always
            // finds a selected item.
            comboBoxFields.SelectedIndex = 0;

            BindEmailList("");
            ShowDialog();
        }

        /// <summary>
        /// The same condition drives both the rows shown and the count, but the count comes from a
        /// separate GetTable call on the selected list.
        /// </summary>
        private void BindEmailList(string condition)
        {
            contactListBoxSearch.Bind(StaticLists.ListManager.SelectedList, contactListsBox, condition);
            statusBarPanelCount.Text = StaticLists.ListManager.SelectedList.GetTable(condition).Count.ToString();
        }

        /// <summary>
        /// Initialize the toolbar
        /// </summary>
        private void InitToolBar()
        {
            contactListBoxSearch.barButtonItemSearch.Visibility = BarItemVisibility.Never;
            contactListBoxSearch.barCheckItemViewLog.Visibility = BarItemVisibility.Never;
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            text = textBoxText.Text.Trim();
            field = comboBoxFields.SelectedItem.ToString();
            // Checked after trimming, so input of only spaces is refused as well.
            if (text.Length == 0)
            {
                Common.Dialogs.ThreadSafeWarning(this, messages.Please_specify_text_to_search);
                return;
            }

            Search();
        }

        /// <summary>
        /// Example: field Name with text O'Brien gives "Name like  '%O''Brien%'" when exact match
        /// is off, and "Name = 'O''Brien'" when it is on.
        /// </summary>
        private void Search()
        {
            StaticLists.ListManager.SelectedList.needRefresh = true;
            // Doubling each single quote keeps an apostrophe in the text from ending the quoted
            // literal early.
            string escapedText = text.Replace("'", "''");
            string condition = String.Format("{0} {1} '{2}'", field, checkBoxExactMatch.Checked ? "=" : "like ", checkBoxExactMatch.Checked ? escapedText : "%" + escapedText + "%");
            BindEmailList(condition);
        }
    }
}
