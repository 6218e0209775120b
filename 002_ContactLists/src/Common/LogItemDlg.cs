/*
 * Modal read-only view of one log row: Open copies the row's Date, Source and Action columns into
 * labels and its Text into a scrolling box, then shows the dialog. Close serves as both the accept
 * and the cancel button.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Shows one entry of the log: when, from where, what, and its whole text.
	/// </summary>
	public class LogItemDlg : DialogBase
	{
		private Label labelDate;
		private Label labelSource;
		private Label labelAction;
		private TextBox textBoxText;
		private Button buttonClose;

		public LogItemDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelDate = new System.Windows.Forms.Label();
			this.labelSource = new System.Windows.Forms.Label();
			this.labelAction = new System.Windows.Forms.Label();
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(12, 12);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(456, 18);
			// 
			// labelSource
			// 
			this.labelSource.Location = new System.Drawing.Point(12, 32);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(456, 18);
			this.labelSource.UseMnemonic = false;
			// 
			// labelAction
			// 
			this.labelAction.Location = new System.Drawing.Point(12, 52);
			this.labelAction.Name = "labelAction";
			this.labelAction.Size = new System.Drawing.Size(456, 18);
			this.labelAction.UseMnemonic = false;
			// 
			// textBoxText
			// 
			this.textBoxText.Location = new System.Drawing.Point(12, 76);
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.ReadOnly = true;
			this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxText.Size = new System.Drawing.Size(456, 200);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(393, 288);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.Text = "Close";
			// 
			// LogItemDlg
			// 
			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(480, 323);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.labelSource);
			this.Controls.Add(this.labelAction);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.buttonClose);
			this.Name = "LogItemDlg";
			this.Text = "Log entry";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// row: a row of Log.GetTable.
		/// </summary>
		public DialogResult Open(DataRow row)
		{
			labelDate.Text = "Date: " + row["Date"];
			labelSource.Text = "Source: " + row["Source"];
			labelAction.Text = "Action: " + row["Action"];
			textBoxText.Text = Convert.ToString(row["Text"]);
			return ShowDialog();
		}
	}
}
