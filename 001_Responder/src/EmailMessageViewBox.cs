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
		public AxSHDocVw.AxWebBrowser axWebBrowser;
		private Label labelHeader;
		private object emptyPrm = new object();

		public EmailMessageViewBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.labelHeader = new System.Windows.Forms.Label();
			this.axWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).BeginInit();
			this.SuspendLayout();
			// 
			// labelHeader
			// 
			this.labelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelHeader.Name = "labelHeader";
			this.labelHeader.Padding = new System.Windows.Forms.Padding(4);
			this.labelHeader.Size = new System.Drawing.Size(500, 36);
			// 
			// axWebBrowser
			// 
			this.axWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser.Name = "axWebBrowser";
			// 
			// EmailMessageViewBox
			// 
			this.Controls.Add(this.axWebBrowser);
			this.Controls.Add(this.labelHeader);
			this.Name = "EmailMessageViewBox";
			this.Size = new System.Drawing.Size(500, 300);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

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
				object url = "file:///" + fileName;
				axWebBrowser.Navigate2(ref url, ref emptyPrm, ref emptyPrm, ref emptyPrm, ref emptyPrm);
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
	}
}
