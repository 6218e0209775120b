/*
 * Shows one stored Email. Bind fills the header label with sender, addressee, subject and date,
 * then writes the body to FileNames.EmailPreviewHtml and points the IExplorerBox at that file. A
 * mail with no Message clears both parts through Unbind.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// One stored mail: its sender, addressee, subject and date above, its page or text below.
	/// </summary>
	public class EmailBox : UserControl
	{
		public IExplorerBox iExplorerBox;
		private Label labelHeader;

		public EmailBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.labelHeader = new System.Windows.Forms.Label();
			this.iExplorerBox = new Responder.IExplorerBox();
			this.SuspendLayout();
			// 
			// labelHeader
			// 
			this.labelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Padding = new System.Windows.Forms.Padding(4);
			this.labelHeader.Size = new System.Drawing.Size(500, 64);
			this.labelHeader.UseMnemonic = false;
			// 
			// iExplorerBox
			// 
			this.iExplorerBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.iExplorerBox.Name = "iExplorerBox";
			// 
			// EmailBox
			// 
			this.Controls.Add(this.iExplorerBox);
			this.Controls.Add(this.labelHeader);
			this.Name = "EmailBox";
			this.Size = new System.Drawing.Size(500, 300);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The mail's page, or its text, is shown from the preview file.
		/// </summary>
		public void Bind(Email email)
		{
			if (email.Message == null)
			{
				Unbind();
				return;
			}
			labelHeader.Text = string.Format("From: {0}\r\nTo: {1}\r\nSubject: {2}\r\nDate: {3}", email.From, email.Message.To, email.Subject, email.Date);
			try
			{
				// A non-empty HTML body is written as it is; otherwise the plain text is
				// HTML-encoded inside pre tags, so a '<' in it shows literally and its line breaks
				// are kept.
				File.WriteAllText(FileNames.EmailPreviewHtml, email.Message.HTMLBody.Length > 0 ? email.Message.HTMLBody
					: "<pre>" + WebUtility.HtmlEncode(email.Message.TextBody) + "</pre>");
				iExplorerBox.Bind(FileNames.EmailPreviewHtml);
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}

		public void Unbind()
		{
			labelHeader.Text = "";
			iExplorerBox.Unbind();
		}
	}
}
