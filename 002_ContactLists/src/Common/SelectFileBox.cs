/*
 * Text box plus a Browse button for choosing a file path, where FileName reads and writes the box
 * directly. Browse calls Dialogs.SelectFile with Filter, or with an all-files filter when Filter
 * is null or empty, and overwrites the box only when it gets back a non-null name.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// A file name to type, or to pick with Browse from the files that Filter lets through.
	/// </summary>
	public class SelectFileBox : UserControl
	{
		private TextBox textBoxFileName;
		private Button buttonBrowse;

		public SelectFileBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBoxFileName.Location = new System.Drawing.Point(0, 1);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.Size = new System.Drawing.Size(380, 21);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonBrowse.Location = new System.Drawing.Point(388, 0);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(80, 23);
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// SelectFileBox
			// 
			this.Controls.Add(this.textBoxFileName);
			this.Controls.Add(this.buttonBrowse);
			this.Name = "SelectFileBox";
			this.Size = new System.Drawing.Size(468, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public string FileName
		{
			get { return textBoxFileName.Text; }
			set { textBoxFileName.Text = value; }
		}

		public string Filter;

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			string fileName = Dialogs.SelectFile(string.IsNullOrEmpty(Filter) ? "All files (*.*)|*.*" : Filter);
			if (fileName != null)
				FileName = fileName;
		}
	}
}
