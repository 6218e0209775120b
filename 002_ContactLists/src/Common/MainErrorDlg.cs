/*
 * ErrorDlg variant for fatal errors, centred on screen and with a second button. Open(Exception)
 * keeps the exception and shows its message. The mail button goes through this instance's
 * handlerSendBugReport, which hides the static one, while the web button passes the kept exception
 * to handlerSendWebBugReport; failures are reported as errors.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The error that ends the program; it can be sent by mail (handlerSendBugReport) or to the
	/// web site (handlerSendWebBugReport).
	/// </summary>
	public class MainErrorDlg : ErrorDlg
	{
		public new delegateSendBugReport handlerSendBugReport;
		public delegateSendWebBugReport handlerSendWebBugReport;

		private Button buttonSendWeb;
		private Exception exception;

		public MainErrorDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonSendWeb = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonSendWeb
			// 
			this.buttonSendWeb.Location = new System.Drawing.Point(138, 222);
			this.buttonSendWeb.Name = "buttonSendWeb";
			this.buttonSendWeb.Size = new System.Drawing.Size(120, 23);
			this.buttonSendWeb.Text = "Send Web Report";
			this.buttonSendWeb.Click += new System.EventHandler(this.buttonSendWeb_Click);
			// 
			// MainErrorDlg
			// 
			this.Controls.Add(this.buttonSendWeb);
			this.Name = "MainErrorDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Application Error";
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Exception e)
		{
			exception = e;
			Open(e.Message, e);
		}

		protected override void SendBugReport(string message, string description)
		{
			handlerSendBugReport(message, description);
		}

		private void buttonSendWeb_Click(object sender, EventArgs e)
		{
			try
			{
				handlerSendWebBugReport(exception);
				Dialogs.Information("The bug report has been sent. Thank you.");
			}
			catch (Exception ex)
			{
				Dialogs.Error(ex.Message);
			}
		}
	}
}
