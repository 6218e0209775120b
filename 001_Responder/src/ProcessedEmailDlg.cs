/*
 * A modal window, titled with the mail's subject, that shows one stored mail through
 * ProcessedEmailBox.
 */
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// A stored mail in its own window.
	/// </summary>
	public class ProcessedEmailDlg : Common.DialogBase
	{
		private ProcessedEmailBox processedEmailBox;

		public ProcessedEmailDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.processedEmailBox = new Responder.ProcessedEmailBox();
			this.SuspendLayout();
			// 
			// processedEmailBox
			// 
			this.processedEmailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.processedEmailBox.Name = "processedEmailBox";
			// 
			// ProcessedEmailDlg
			// 
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.processedEmailBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "ProcessedEmailDlg";
			this.Text = "Email";
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Autoresponder autoresponder, Email email)
		{
			Text = email.Subject;
			// Binding happens before ShowDialog, so the box is filled when the window appears; the
			// method returns once the window is closed.
			processedEmailBox.Bind(autoresponder, email);
			ShowDialog();
		}
	}
}
