/*
 * Shows one stored mail for an autoresponder. Bind fills a result line from the mail's SMTP code,
 * message and last attempt, shows the SMTP log below it and the mail in the EmailBox. Unbind
 * clears all of these. The rule button is enabled only between the two calls.
 */
using System;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// A stored mail with what was done with it: the autoresponder (rule) that handled it, the
	/// server's answer and the SMTP log of its sending, above the mail itself.
	/// </summary>
	public class ProcessedEmailBox : UserControl
	{
		public EmailBox emailBox;
		private Panel panelResult;
		private Label labelResult;
		private Button buttonRule;
		private TextBox textBoxLog;
		private Splitter splitter;

		private Autoresponder autoresponder;
		private Email email;

		public ProcessedEmailBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelResult = new System.Windows.Forms.Panel();
			this.labelResult = new System.Windows.Forms.Label();
			this.buttonRule = new System.Windows.Forms.Button();
			this.textBoxLog = new System.Windows.Forms.TextBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.emailBox = new Responder.EmailBox();
			this.panelResult.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelResult
			// 
			this.panelResult.Controls.Add(this.labelResult);
			this.panelResult.Controls.Add(this.buttonRule);
			this.panelResult.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelResult.Name = "panelResult";
			this.panelResult.Size = new System.Drawing.Size(500, 30);
			// 
			// labelResult
			// 
			this.labelResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelResult.Name = "labelResult";
			this.labelResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonRule
			// 
			this.buttonRule.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonRule.Enabled = false;
			this.buttonRule.Name = "buttonRule";
			this.buttonRule.Size = new System.Drawing.Size(90, 30);
			this.buttonRule.Text = "Applied rule";
			this.buttonRule.Click += new System.EventHandler(this.buttonRule_Click);
			// 
			// textBoxLog
			// 
			this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxLog.Size = new System.Drawing.Size(500, 70);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter.Name = "splitter";
			// 
			// emailBox
			// 
			this.emailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emailBox.Name = "emailBox";
			// 
			// ProcessedEmailBox
			// 
			this.Controls.Add(this.emailBox);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.textBoxLog);
			this.Controls.Add(this.panelResult);
			this.Name = "ProcessedEmailBox";
			this.Size = new System.Drawing.Size(500, 400);
			this.panelResult.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public void Bind(Autoresponder autoresponder, Email email)
		{
			this.autoresponder = autoresponder;
			this.email = email;
			// An SMTPCode of 0 leaves the line empty; a nonzero code is shown with its message and
			// the last attempt time.
			labelResult.Text = email.SMTPCode == 0 ? "" : string.Format("Server's answer: {0} {1}   Last attempt: {2}", email.SMTPCode, email.SMTPMessage, email.LastAttempt);
			textBoxLog.Text = email.SMTPLog;
			// The log and its splitter are hidden when the mail has no log text.
			textBoxLog.Visible = splitter.Visible = textBoxLog.Text.Length > 0;
			buttonRule.Enabled = true;
			emailBox.Bind(email);
		}

		public void Unbind()
		{
			email = null;
			labelResult.Text = textBoxLog.Text = "";
			buttonRule.Enabled = false;
			emailBox.Unbind();
		}

		private void buttonRule_Click(object sender, EventArgs e)
		{
			// Uses the autoresponder and mail that Bind set; the button is disabled until Bind
			// runs.
			m.AppliedRuleDlg.Open(new AppliedRule(email.Date, autoresponder.Name, autoresponder.Description));
		}
	}
}
