/*
 * Modal error dialog: Open puts the message in the label and the exception's full text in a
 * read-only box, then waits for OK. Send Bug Report passes both texts through the overridable
 * SendBugReport to the handler, and any exception the handler throws is shown as an error instead
 * of the thanks.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Shows an error with its details; Send Bug Report hands both to handlerSendBugReport.
	/// </summary>
	public class ErrorDlg : DialogBase
	{
		/// <summary>
		/// Shared by every ErrorDlg; MainErrorDlg hides it with an instance field of its own.
		/// </summary>
		public static delegateSendBugReport handlerSendBugReport;

		protected Label labelMessage;
		protected TextBox textBoxDetails;
		protected Button buttonSend;
		protected Button buttonOK;

		public ErrorDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.textBoxDetails = new System.Windows.Forms.TextBox();
			this.buttonSend = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(396, 40);
			// 
			// textBoxDetails
			// 
			this.textBoxDetails.Location = new System.Drawing.Point(12, 56);
			this.textBoxDetails.Multiline = true;
			this.textBoxDetails.Name = "textBoxDetails";
			this.textBoxDetails.ReadOnly = true;
			this.textBoxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDetails.Size = new System.Drawing.Size(396, 150);
			this.textBoxDetails.WordWrap = false;
			// 
			// buttonSend
			// 
			this.buttonSend.Location = new System.Drawing.Point(12, 222);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(120, 23);
			this.buttonSend.Text = "Send Bug Report";
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(333, 222);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			// 
			// ErrorDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(420, 257);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.textBoxDetails);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.buttonOK);
			this.Name = "ErrorDlg";
			this.Text = "Error";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(string message, Exception e)
		{
			labelMessage.Text = message;
			textBoxDetails.Text = e.ToString();
			return ShowDialog();
		}

		protected virtual void SendBugReport(string message, string description)
		{
			handlerSendBugReport(message, description);
		}

		private void buttonSend_Click(object sender, EventArgs e)
		{
			try
			{
				SendBugReport(labelMessage.Text, textBoxDetails.Text);
				Dialogs.Information("The bug report has been sent. Thank you.");
			}
			catch (Exception ex)
			{
				Dialogs.Error(ex.Message);
			}
		}
	}
}
