using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// An autoresponder's message as it is sent: its sender and subject above, its page or text
	/// below.
	/// </summary>
	public class EmailMessageViewBox : UserControl
	{
		private IExplorerBox iExplorerBox;
		private Label labelHeader;

		public EmailMessageViewBox()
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
			this.labelHeader.Size = new System.Drawing.Size(500, 36);
			this.labelHeader.UseMnemonic = false;
			// 
			// iExplorerBox
			// 
			this.iExplorerBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.iExplorerBox.Name = "iExplorerBox";
			// 
			// EmailMessageViewBox
			// 
			this.Controls.Add(this.iExplorerBox);
			this.Controls.Add(this.labelHeader);
			this.Name = "EmailMessageViewBox";
			this.Size = new System.Drawing.Size(500, 300);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The browser of the box, which MainForm takes over when it closes.
		/// </summary>
		public AxSHDocVw.AxWebBrowser axWebBrowser
		{
			get { return iExplorerBox.axWebBrowser; }
		}

		/// <summary>
		/// A page is shown from the message's html folder, a text from the preview file.
		/// </summary>
		public void Bind(AutoresponderMessage message)
		{
			labelHeader.Text = string.Format("From: {0}\r\nSubject: {1}", message.Message.From, message.Message.Subject);
			try
			{
				string fileName = message.dirNameHtml + "\\" + HTMLBuilder.FileName;
				if (!message.IsHtml)
				{
					fileName = FileNames.EmailPreviewHtml;
					File.WriteAllText(fileName, "<pre>" + WebUtility.HtmlEncode(message.Message.TextBody) + "</pre>");
				}
				iExplorerBox.Bind(fileName);
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
	}
}
