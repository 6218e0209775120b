/*
 * Lets the user choose a delimited-text layout for exporting the selected list's contacts, and
 * shows a live preview. Open resets the shared TextFormat, copies its defaults into the controls,
 * opens the list's rows from the database and renders them. After that, each option handler
 * updates textFormat or ColArray and calls RefreshPrev, which reopens the rows and renders them
 * again. ExportToText writes a header line and one line for each row whose status code fits
 * saveOpt into a new StringWriter. OK closes the dialog with DialogResult.OK, and the chosen
 * settings stay in the public fields textFormat and ColArray.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ContactLists.Export.Text
{
	public class SaveTextFormatDlg : DevExpress.XtraEditors.XtraForm
	{
		public System.Windows.Forms.TextBox textBoxQual;
		public System.Windows.Forms.CheckBox checkBoxHaveQ;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.RadioButton radioButtonSpace;
		public System.Windows.Forms.RadioButton radioButtonSemi;
		public System.Windows.Forms.TextBox textBoxOtherSep;
		public System.Windows.Forms.RadioButton radioButtonComma;
		public System.Windows.Forms.CheckBox checkBoxFirstRowContainFieldName;
		public System.Windows.Forms.RadioButton radioButtonTab;
		public System.Windows.Forms.RadioButton radioButtonOther;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxPreview;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox checkBoxName;
		private System.Windows.Forms.CheckBox checkBoxURL;
		private System.Windows.Forms.CheckBox checkBoxFileName;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The format that every option handler edits and ExportToText reads; Open replaces it with
		/// a new default instance each time.
		/// </summary>
		public DataConversion.TextFormat textFormat;

		public DataTable Data;
		public ItemTypeEnum saveOpt;

		private ListsManager ListManager;
		private DataConversion.DataSource source;

		/// <summary>
		/// Column names in the order they are written. Open starts the list with Email only, and
		/// the Name, URL and File boxes add or remove their names. For example, checking URL and
		/// then Name gives Email, URL, Name.
		/// </summary>
		public ArrayList ColArray;

		public string FileName;
		public IEnumerable records;

		private int Count;

		/// <summary>
		/// Holds the text of the last render; ExportToText creates a new writer on each call, so
		/// the preview never keeps text from earlier renders.
		/// </summary>
		private System.IO.StringWriter sw;
		public System.Windows.Forms.ListView MainList;

		public SaveTextFormatDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveTextFormatDlg));
			this.textBoxQual = new System.Windows.Forms.TextBox();
			this.checkBoxHaveQ = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonTab = new System.Windows.Forms.RadioButton();
			this.radioButtonOther = new System.Windows.Forms.RadioButton();
			this.radioButtonSpace = new System.Windows.Forms.RadioButton();
			this.radioButtonSemi = new System.Windows.Forms.RadioButton();
			this.textBoxOtherSep = new System.Windows.Forms.TextBox();
			this.radioButtonComma = new System.Windows.Forms.RadioButton();
			this.checkBoxFirstRowContainFieldName = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxPreview = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBoxFileName = new System.Windows.Forms.CheckBox();
			this.checkBoxURL = new System.Windows.Forms.CheckBox();
			this.checkBoxName = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxQual
			// 
			this.textBoxQual.AccessibleDescription = null;
			this.textBoxQual.AccessibleName = null;
			resources.ApplyResources(this.textBoxQual, "textBoxQual");
			this.textBoxQual.BackgroundImage = null;
			this.textBoxQual.Font = null;
			this.textBoxQual.Name = "textBoxQual";
			this.textBoxQual.TextChanged += new System.EventHandler(this.QualText_TextChanged);
			// 
			// checkBoxHaveQ
			// 
			this.checkBoxHaveQ.AccessibleDescription = null;
			this.checkBoxHaveQ.AccessibleName = null;
			resources.ApplyResources(this.checkBoxHaveQ, "checkBoxHaveQ");
			this.checkBoxHaveQ.BackgroundImage = null;
			this.checkBoxHaveQ.Font = null;
			this.checkBoxHaveQ.Name = "checkBoxHaveQ";
			this.checkBoxHaveQ.CheckedChanged += new System.EventHandler(this.HaveQcheck_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.radioButtonTab);
			this.groupBox1.Controls.Add(this.radioButtonOther);
			this.groupBox1.Controls.Add(this.radioButtonSpace);
			this.groupBox1.Controls.Add(this.radioButtonSemi);
			this.groupBox1.Controls.Add(this.textBoxOtherSep);
			this.groupBox1.Controls.Add(this.radioButtonComma);
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// radioButtonTab
			// 
			this.radioButtonTab.AccessibleDescription = null;
			this.radioButtonTab.AccessibleName = null;
			resources.ApplyResources(this.radioButtonTab, "radioButtonTab");
			this.radioButtonTab.BackgroundImage = null;
			this.radioButtonTab.Font = null;
			this.radioButtonTab.Name = "radioButtonTab";
			this.radioButtonTab.CheckedChanged += new System.EventHandler(this.TabRBtn_CheckedChanged);
			// 
			// radioButtonOther
			// 
			this.radioButtonOther.AccessibleDescription = null;
			this.radioButtonOther.AccessibleName = null;
			resources.ApplyResources(this.radioButtonOther, "radioButtonOther");
			this.radioButtonOther.BackgroundImage = null;
			this.radioButtonOther.Font = null;
			this.radioButtonOther.Name = "radioButtonOther";
			this.radioButtonOther.CheckedChanged += new System.EventHandler(this.OtherRBtn_CheckedChanged);
			// 
			// radioButtonSpace
			// 
			this.radioButtonSpace.AccessibleDescription = null;
			this.radioButtonSpace.AccessibleName = null;
			resources.ApplyResources(this.radioButtonSpace, "radioButtonSpace");
			this.radioButtonSpace.BackgroundImage = null;
			this.radioButtonSpace.Font = null;
			this.radioButtonSpace.Name = "radioButtonSpace";
			this.radioButtonSpace.CheckedChanged += new System.EventHandler(this.SpaceRadio_CheckedChanged);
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
			this.radioButtonSemi.CheckedChanged += new System.EventHandler(this.SemiRadio_CheckedChanged);
			// 
			// textBoxOtherSep
			// 
			this.textBoxOtherSep.AccessibleDescription = null;
			this.textBoxOtherSep.AccessibleName = null;
			resources.ApplyResources(this.textBoxOtherSep, "textBoxOtherSep");
			this.textBoxOtherSep.BackgroundImage = null;
			this.textBoxOtherSep.Font = null;
			this.textBoxOtherSep.Name = "textBoxOtherSep";
			this.textBoxOtherSep.TextChanged += new System.EventHandler(this.OtherSep_TextChanged);
			// 
			// radioButtonComma
			// 
			this.radioButtonComma.AccessibleDescription = null;
			this.radioButtonComma.AccessibleName = null;
			resources.ApplyResources(this.radioButtonComma, "radioButtonComma");
			this.radioButtonComma.BackgroundImage = null;
			this.radioButtonComma.Font = null;
			this.radioButtonComma.Name = "radioButtonComma";
			this.radioButtonComma.CheckedChanged += new System.EventHandler(this.CommaRadio_CheckedChanged);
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
			this.checkBoxFirstRowContainFieldName.CheckedChanged += new System.EventHandler(this.FirstColNameCheck_CheckedChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = null;
			this.buttonOK.AccessibleName = null;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.BackgroundImage = null;
			this.buttonOK.Font = null;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.LoadBtn_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = null;
			this.buttonCancel.AccessibleName = null;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.BackgroundImage = null;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = null;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.CancelBtn_Click);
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
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = null;
			this.groupBox3.AccessibleName = null;
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.BackgroundImage = null;
			this.groupBox3.Controls.Add(this.checkBoxFileName);
			this.groupBox3.Controls.Add(this.checkBoxURL);
			this.groupBox3.Controls.Add(this.checkBoxName);
			this.groupBox3.Font = null;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// checkBoxFileName
			// 
			this.checkBoxFileName.AccessibleDescription = null;
			this.checkBoxFileName.AccessibleName = null;
			resources.ApplyResources(this.checkBoxFileName, "checkBoxFileName");
			this.checkBoxFileName.BackgroundImage = null;
			this.checkBoxFileName.Font = null;
			this.checkBoxFileName.Name = "checkBoxFileName";
			this.checkBoxFileName.CheckedChanged += new System.EventHandler(this.checkFile_CheckedChanged);
			// 
			// checkBoxURL
			// 
			this.checkBoxURL.AccessibleDescription = null;
			this.checkBoxURL.AccessibleName = null;
			resources.ApplyResources(this.checkBoxURL, "checkBoxURL");
			this.checkBoxURL.BackgroundImage = null;
			this.checkBoxURL.Font = null;
			this.checkBoxURL.Name = "checkBoxURL";
			this.checkBoxURL.CheckedChanged += new System.EventHandler(this.checkURL_CheckedChanged);
			// 
			// checkBoxName
			// 
			this.checkBoxName.AccessibleDescription = null;
			this.checkBoxName.AccessibleName = null;
			resources.ApplyResources(this.checkBoxName, "checkBoxName");
			this.checkBoxName.BackgroundImage = null;
			this.checkBoxName.Font = null;
			this.checkBoxName.Name = "checkBoxName";
			this.checkBoxName.CheckedChanged += new System.EventHandler(this.NameCheck_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// SaveTextFormatDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.textBoxPreview);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.textBoxQual);
			this.Controls.Add(this.checkBoxFirstRowContainFieldName);
			this.Controls.Add(this.checkBoxHaveQ);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveTextFormatDlg";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.LoadFormat_Activated);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// Load the option
		public DialogResult Open(DataTable Data, ItemTypeEnum saveOpt, ListsManager ListManager)
		{
            this.Data = Data;
			this.saveOpt = saveOpt;
			this.ListManager = ListManager;
			textFormat = new DataConversion.TextFormat();

			// Setting these controls fires their change handlers, which call RefreshPrev; it
			// builds no preview until the records below are open.
			checkBoxHaveQ.Checked = textFormat.HaveTextQualifier;
			textBoxQual.Text = textFormat.TextQualifier.ToString();
			checkBoxFirstRowContainFieldName.Checked = textFormat.IncludeFieldName;
			ColArray = new ArrayList();
			ColArray.Add("Email");

			// Checks the radio button that matches the separator. Any other character selects
			// Other and writes the character into its text box, whose handler then stores it back
			// into the format.
			switch(textFormat.FieldSeparator)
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
				default:
					radioButtonOther.Checked = true;
					textBoxOtherSep.Text = textFormat.FieldSeparator.ToString();
					break;
			}
			records = new DataSourceIterator();
			source = new DataConversion.DataSource(DataConversion.DataSourceFormat.Database, Lists.dbfilename);
			source.ListName = ListManager.SelectedListName;
			// The list name becomes a SQL string literal with each single quote doubled; a null
			// name becomes an empty string.
			source.CommandText = "SELECT * FROM Addresses WHERE ListName = '" + (source.ListName ?? "").Replace("'", "''") + "'";

			((DataSourceIterator) records).Open(source);

			// On the first Open the handlers above built no preview because records was still
			// null, so the preview is built here.
			ExportToText(this.saveOpt);

			textBoxPreview.Text = sw.ToString();
			return this.ShowDialog(StaticLists.MainForm);
		}

		private void RefreshPrev()
		{
			if (records == null) return;
			// The records are read forward only, so each new preview reads them again.
			((DataSourceIterator) records).Close();
			((DataSourceIterator) records).Open(source);
			ExportToText(saveOpt);
			textBoxPreview.Text = sw.ToString();
		}

		private void TabRBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonTab.Checked)
			{
				textFormat.FieldSeparator = '\t';
				RefreshPrev();
			}
		}

		private void SemiRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonSemi.Checked)
			{
				textFormat.FieldSeparator = ';';
				RefreshPrev();
			}
		}

		private void CommaRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonComma.Checked)
			{
				textFormat.FieldSeparator = ',';
				RefreshPrev();
			}
		}

		private void SpaceRadio_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonSpace.Checked)
			{
				textFormat.FieldSeparator = ' ';
				RefreshPrev();
			}
		}

		private void HaveQcheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking the box enables the qualifier box and resets its text to a double quote,
			// which through QualText_TextChanged also sets TextQualifier. Unchecking keeps the old
			// qualifier character but sets HaveTextQualifier to false.
			textBoxQual.Enabled = checkBoxHaveQ.Checked;
			if (textBoxQual.Enabled)
			{
				textBoxQual.Text = "\"";
			}
			textFormat.HaveTextQualifier = checkBoxHaveQ.Checked;
			RefreshPrev();
		}

		private void FirstColNameCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			textFormat.IncludeFieldName = checkBoxFirstRowContainFieldName.Checked;
			RefreshPrev();
		}

		private void QualText_TextChanged(object sender, System.EventArgs e)
		{
			// An empty box keeps the previous qualifier, and only the first character is used, so
			// typing '' stores a single '.
			if (textBoxQual.Text.Length != 0)
			{
				textFormat.TextQualifier = textBoxQual.Text[0];
				RefreshPrev();
			}
		}

		private void OtherRBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxOtherSep.Enabled = radioButtonOther.Checked;
			// Typing assigns the separator in OtherSep_TextChanged; choosing Other again takes the
			// text already there.
			if (textBoxOtherSep.Text.Length != 0)
			{
				if (radioButtonOther.Checked) textFormat.FieldSeparator = textBoxOtherSep.Text[0];
				RefreshPrev();
			}
		}

		private void OtherSep_TextChanged(object sender, System.EventArgs e)
		{
			// An empty box keeps the previous separator; from longer text only the first character
			// is used, so "|x" gives '|'.
			if (textBoxOtherSep.Text.Length != 0)
			{
				textFormat.FieldSeparator = textBoxOtherSep.Text[0];
				RefreshPrev();
			}
		}

		private void LoadBtn_Click(object sender, System.EventArgs e)
		{
			Common.Tools.GarbageCollect();

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnPrgs(object sender, DataConversion.ProgressEventArgs args)
		{
			Count += args.Counter;
		}

		private void OnInitPrgs(object sender, DataConversion.InitProgressEventArgs args)
		{
		}

		private void OnPrgsCompleted(object sender, System.EventArgs args)
		{
		}

		private void OnConverterError(object sender, DataConversion.ErrorArgs args)
		{
			// Shows each conversion error in a modal message box owned by this dialog.
			MessageBox.Show(this, args.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
		}

		private void LoadFormat_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Renders records into sw as lines in ColArray's column order, keeping only rows of the
		/// selected list whose status code fits SaveOpt. The rows are read once from start to end,
		/// so the iterator must be freshly opened before each call.
		/// </summary>
		private void ExportToText(ItemTypeEnum SaveOpt)
		{
			string[] cols = (string[])ColArray.ToArray(typeof(string));

			sw = new System.IO.StringWriter();
			DataConversion.TextFormat tf = textFormat;
			string sep;
			// In fixed-width mode, fields are joined by Width spaces instead of the separator
			// character; for example, Width 3 puts three spaces between fields.
			if (tf.FixedWidth)
			{
				sep = "";
				for (int i = 0; i < tf.Width; i++)
				{
					sep += " ";
				}
			}
			else
			{
				sep = tf.FieldSeparator.ToString();
			}
			string line = "";
			string qual = "";
			if (tf.HaveTextQualifier)
			{
				qual = tf.TextQualifier.ToString();
			}
			//First row field names

			if (tf.IncludeFieldName)
			{
				// Header names are wrapped in the qualifier when it is on and joined with sep,
				// with no separator after the last. For example, Email and Name with qualifier "
				// and ';' give "Email";"Name".
				for(int i=0;i<cols.Length; i++)
				{
					if (i == cols.Length - 1)
					{
						line += qual + cols[i] + qual;
					}
					else
					{
						line += qual + cols[i] + qual + sep;
					}
				}
				sw.WriteLine(line);
			}

			//Traverse all rows
			int sc;
			string curSep;
			bool export;
			foreach (Interfaces.iFields fields in records)
			{
				// Rows of other lists are skipped, so only the selected list is written even if
				// the query returns more rows.
				if ((string) fields["ListName"].Value != ListManager.SelectedListName)
				{
					continue;
				}
				// A null status counts as 0, which puts the row in the Bad group.
				if (fields["StatusCode"].Value != DBNull.Value)
				{
					sc = Convert.ToInt32(fields["StatusCode"].Value);
				}
				else
				{
					sc = 0;
				}

				// Status codes for each option: Unknown takes 5, Good takes 1 or 4, Bad takes 0, 2
				// or 3, Unverified takes 6, Broken takes 7, and All takes every row. For example,
				// a row with status 4 is written only for Good and All.
				if (SaveOpt == ItemTypeEnum.Unknown && sc == 5)
				{
					export = true;
				}
				else
				{
					export = (SaveOpt == ItemTypeEnum.Good && (sc == 1 || sc == 4))
						|| (SaveOpt == ItemTypeEnum.Bad && (sc == 0 || sc == 3 || sc == 2))
						|| (SaveOpt == ItemTypeEnum.Unverified & sc == 6)
						|| (SaveOpt == ItemTypeEnum.Broken & sc == 7)
						|| SaveOpt == ItemTypeEnum.All;
				}
				if (!export)
				{
					continue;
				}

				line = "";
				curSep = sep;
				//email, name etc.
				for (int i=0; i<cols.Length; i++)
				{
					// The last column gets no separator after it, so a row with three columns has
					// two separators.
					if (i == cols.Length - 1)
					{
						curSep = "";
					}
					if (tf.HaveTextQualifier)
					{
						// A null or DBNull value becomes an empty string here, which leaves a pair
						// of qualifiers with nothing between them.
						line += tf.TextQualifier + Convert.ToString(fields[cols[i]].Value) + tf.TextQualifier + curSep;
					}
					else
					{
						line += Convert.ToString(fields[cols[i]].Value) + curSep;
					}
				}
				sw.WriteLine(line);
			}
		}

		private void NameCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			// Add appends at the end and Remove drops the first match, so the column order follows
			// the order in which the boxes were checked.
			if (checkBoxName.Checked)
			{
				ColArray.Add("Name");
			}
			else
			{
				ColArray.Remove("Name");
			}
			RefreshPrev();
		}

		private void checkURL_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxURL.Checked)
			{
				ColArray.Add("URL");
			}
			else
			{
				ColArray.Remove("URL");
			}
			RefreshPrev();
		}

		private void checkFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxFileName.Checked)
			{
				ColArray.Add("File");
			}
			else
			{
				ColArray.Remove("File");
			}
			RefreshPrev();
		}
    }
}
