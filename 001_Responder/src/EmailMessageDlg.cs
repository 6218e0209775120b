using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// An autoresponder's message in its own window, as it is sent.
	/// </summary>
	public class EmailMessageDlg : Common.DialogBase
	{
		private EmailMessageViewBox emailMessageViewBox;

		public EmailMessageDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.emailMessageViewBox = new Responder.EmailMessageViewBox();
			this.SuspendLayout();
			// 
			// emailMessageViewBox
			// 
			this.emailMessageViewBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emailMessageViewBox.Name = "emailMessageViewBox";
			// 
			// EmailMessageDlg
			// 
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.emailMessageViewBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "EmailMessageDlg";
			this.Text = "Message";
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(AutoresponderMessage message)
		{
			emailMessageViewBox.Bind(message);
			ShowDialog();
		}
	}
}
