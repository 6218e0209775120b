/*
 * Shows a modal dialog that, on OK, passes the chosen day count to log.Clear as a TimeSpan; Open
 * must be called with the log first.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Asks how old the log entries to delete are, and deletes them: 0 days deletes them all.
	/// </summary>
	public class ClearLogDlg : DialogBase
	{
		private Label label;
		private NumericUpDown numericDays;
		private Button buttonOK;
		private Button buttonCancel;

		private Log log;

		public ClearLogDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.numericDays = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).BeginInit();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(12, 14);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(190, 32);
			this.label.Text = "Clear the entries older than (days; 0 clears them all):";
			// 
			// numericDays
			// 
			this.numericDays.Location = new System.Drawing.Point(208, 14);
			this.numericDays.Maximum = new decimal(new int[] { 3650, 0, 0, 0 });
			this.numericDays.Name = "numericDays";
			this.numericDays.Size = new System.Drawing.Size(60, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(112, 58);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(193, 58);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// ClearLogDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(280, 93);
			this.Controls.Add(this.label);
			this.Controls.Add(this.numericDays);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "ClearLogDlg";
			this.Text = "Clear log";
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Log log)
		{
			this.log = log;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Runs before the dialog closes with OK; 30 days becomes TimeSpan.FromDays(30), and
			// the most allowed is 3650.
			log.Clear(TimeSpan.FromDays((double)numericDays.Value));
		}
	}
}
