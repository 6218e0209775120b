/*
 * A sizable window that wraps an EmailsBox with its Search and Clear buttons hidden. Open sets the
 * title, binds the recordset and shows the window modally.
 */
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Mails in their own window: the mails a search found.
	/// </summary>
	public class EmailsDlg : Common.DialogBase
	{
		private EmailsBox emailsBox;

		public EmailsDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.emailsBox = new Responder.EmailsBox();
			this.SuspendLayout();
			// 
			// emailsBox
			// 
			this.emailsBox.buttonSearch.Visible = false;
			this.emailsBox.buttonClear.Visible = false;
			this.emailsBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emailsBox.Name = "emailsBox";
			// 
			// EmailsDlg
			// 
			this.ClientSize = new System.Drawing.Size(700, 520);
			this.Controls.Add(this.emailsBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "EmailsDlg";
			this.Text = "Emails";
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Autoresponder autoresponder, Emails emails, string title)
		{
			Text = title;
			emailsBox.Bind(autoresponder, emails);
			ShowDialog();
		}
	}
}
