/*
 * Edits an AutoresponderMessage, or the bare page of a folder, in one text box that holds either
 * HTML source or plain text. Open fills the controls and sets dirName and baseUrl; Save reads
 * everything back into an HtmlEditorDocument. With no message, Save only writes the page through
 * HTMLBuilder; with a message, it also copies sender, subject and attachments and rebuilds the
 * message. Open must run before Save, which relies on dirName and baseUrl.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// The message editor: the sender, the subject and the attachments above, the page (HTML) or
	/// the text below. The page is kept in a folder as Message.htm with its pictures: a message's
	/// html folder, or a template's folder when a template is edited.
	/// </summary>
	public class EmailEditBox : UserControl
	{
		private Panel panelHeader;
		private Label labelFromName;
		private TextBox textBoxFromName;
		private Label labelFromEmail;
		private TextBox textBoxFromEmail;
		private Button buttonFroms;
		private Label labelSubject;
		private TextBox textBoxSubject;
		private Label labelAttachments;
		private ComboBox comboBoxAttachments;
		private Button buttonAddAttachment;
		private Button buttonRemoveAttachment;
		private ToolStrip toolStrip;
		private ToolStripButton buttonHtml;
		private ToolStripButton buttonInsertFlash;
		private ToolStripDropDownButton buttonTemplate;
		private TextBox textBoxBody;

		/// <summary>
		/// Null while a plain folder is edited; Save uses this to choose between writing the page
		/// only and updating a message.
		/// </summary>
		private AutoresponderMessage message;
		private string dirName;
		/// <summary>
		/// The folder that relative links in the page are resolved from, ending with a backslash.
		/// ReadPage sets it to dirName, and choosing a template switches it to the template's
		/// folder.
		/// </summary>
		private string baseUrl;

		public EmailEditBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelHeader = new System.Windows.Forms.Panel();
			this.labelFromName = new System.Windows.Forms.Label();
			this.textBoxFromName = new System.Windows.Forms.TextBox();
			this.labelFromEmail = new System.Windows.Forms.Label();
			this.textBoxFromEmail = new System.Windows.Forms.TextBox();
			this.buttonFroms = new System.Windows.Forms.Button();
			this.labelSubject = new System.Windows.Forms.Label();
			this.textBoxSubject = new System.Windows.Forms.TextBox();
			this.labelAttachments = new System.Windows.Forms.Label();
			this.comboBoxAttachments = new System.Windows.Forms.ComboBox();
			this.buttonAddAttachment = new System.Windows.Forms.Button();
			this.buttonRemoveAttachment = new System.Windows.Forms.Button();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonHtml = new System.Windows.Forms.ToolStripButton();
			this.buttonInsertFlash = new System.Windows.Forms.ToolStripButton();
			this.buttonTemplate = new System.Windows.Forms.ToolStripDropDownButton();
			this.textBoxBody = new System.Windows.Forms.TextBox();
			this.panelHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.labelFromName);
			this.panelHeader.Controls.Add(this.textBoxFromName);
			this.panelHeader.Controls.Add(this.labelFromEmail);
			this.panelHeader.Controls.Add(this.textBoxFromEmail);
			this.panelHeader.Controls.Add(this.buttonFroms);
			this.panelHeader.Controls.Add(this.labelSubject);
			this.panelHeader.Controls.Add(this.textBoxSubject);
			this.panelHeader.Controls.Add(this.labelAttachments);
			this.panelHeader.Controls.Add(this.comboBoxAttachments);
			this.panelHeader.Controls.Add(this.buttonAddAttachment);
			this.panelHeader.Controls.Add(this.buttonRemoveAttachment);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(600, 88);
			// 
			// labelFromName
			// 
			this.labelFromName.AutoSize = true;
			this.labelFromName.Location = new System.Drawing.Point(8, 9);
			this.labelFromName.Name = "labelFromName";
			this.labelFromName.Text = "From name";
			// 
			// textBoxFromName
			// 
			this.textBoxFromName.Location = new System.Drawing.Point(80, 6);
			this.textBoxFromName.Name = "textBoxFromName";
			this.textBoxFromName.Size = new System.Drawing.Size(200, 21);
			this.textBoxFromName.TabIndex = 0;
			// 
			// labelFromEmail
			// 
			this.labelFromEmail.AutoSize = true;
			this.labelFromEmail.Location = new System.Drawing.Point(295, 9);
			this.labelFromEmail.Name = "labelFromEmail";
			this.labelFromEmail.Text = "From e-mail";
			// 
			// textBoxFromEmail
			// 
			this.textBoxFromEmail.Location = new System.Drawing.Point(370, 6);
			this.textBoxFromEmail.Name = "textBoxFromEmail";
			this.textBoxFromEmail.Size = new System.Drawing.Size(200, 21);
			this.textBoxFromEmail.TabIndex = 1;
			// 
			// buttonFroms
			// 
			this.buttonFroms.Location = new System.Drawing.Point(575, 5);
			this.buttonFroms.Name = "buttonFroms";
			this.buttonFroms.Size = new System.Drawing.Size(24, 23);
			this.buttonFroms.Text = "...";
			this.buttonFroms.Click += new System.EventHandler(this.buttonFroms_Click);
			// 
			// labelSubject
			// 
			this.labelSubject.AutoSize = true;
			this.labelSubject.Location = new System.Drawing.Point(8, 36);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Text = "Subject";
			// 
			// textBoxSubject
			// 
			this.textBoxSubject.Location = new System.Drawing.Point(80, 33);
			this.textBoxSubject.Name = "textBoxSubject";
			this.textBoxSubject.Size = new System.Drawing.Size(490, 21);
			this.textBoxSubject.TabIndex = 2;
			// 
			// labelAttachments
			// 
			this.labelAttachments.AutoSize = true;
			this.labelAttachments.Location = new System.Drawing.Point(8, 63);
			this.labelAttachments.Name = "labelAttachments";
			this.labelAttachments.Text = "Attachments";
			// 
			// comboBoxAttachments
			// 
			this.comboBoxAttachments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAttachments.Location = new System.Drawing.Point(80, 60);
			this.comboBoxAttachments.Name = "comboBoxAttachments";
			this.comboBoxAttachments.Size = new System.Drawing.Size(330, 21);
			this.comboBoxAttachments.TabIndex = 3;
			// 
			// buttonAddAttachment
			// 
			this.buttonAddAttachment.Location = new System.Drawing.Point(415, 59);
			this.buttonAddAttachment.Name = "buttonAddAttachment";
			this.buttonAddAttachment.Size = new System.Drawing.Size(75, 23);
			this.buttonAddAttachment.TabIndex = 4;
			this.buttonAddAttachment.Text = "Add...";
			this.buttonAddAttachment.Click += new System.EventHandler(this.buttonAddAttachment_Click);
			// 
			// buttonRemoveAttachment
			// 
			this.buttonRemoveAttachment.Location = new System.Drawing.Point(495, 59);
			this.buttonRemoveAttachment.Name = "buttonRemoveAttachment";
			this.buttonRemoveAttachment.Size = new System.Drawing.Size(75, 23);
			this.buttonRemoveAttachment.TabIndex = 5;
			this.buttonRemoveAttachment.Text = "Remove";
			this.buttonRemoveAttachment.Click += new System.EventHandler(this.buttonRemoveAttachment_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonHtml,
			this.buttonInsertFlash,
			this.buttonTemplate});
			this.toolStrip.Name = "toolStrip";
			// 
			// buttonHtml
			// 
			this.buttonHtml.CheckOnClick = true;
			this.buttonHtml.Name = "buttonHtml";
			this.buttonHtml.Text = "HTML";
			this.buttonHtml.CheckedChanged += new System.EventHandler(this.buttonHtml_CheckedChanged);
			// 
			// buttonInsertFlash
			// 
			this.buttonInsertFlash.Name = "buttonInsertFlash";
			this.buttonInsertFlash.Text = "Insert Flash...";
			this.buttonInsertFlash.Click += new System.EventHandler(this.buttonInsertFlash_Click);
			// 
			// buttonTemplate
			// 
			this.buttonTemplate.Name = "buttonTemplate";
			this.buttonTemplate.Text = "Template";
			this.buttonTemplate.DropDownOpening += new System.EventHandler(this.buttonTemplate_DropDownOpening);
			this.buttonTemplate.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.buttonTemplate_DropDownItemClicked);
			// 
			// textBoxBody
			// 
			this.textBoxBody.AcceptsReturn = true;
			this.textBoxBody.AcceptsTab = true;
			this.textBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxBody.Multiline = true;
			this.textBoxBody.Name = "textBoxBody";
			this.textBoxBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxBody.TabIndex = 6;
			this.textBoxBody.WordWrap = false;
			// 
			// EmailEditBox
			// 
			this.Controls.Add(this.textBoxBody);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.panelHeader);
			this.Name = "EmailEditBox";
			this.Size = new System.Drawing.Size(600, 355);
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Opens a message; without header only its body is shown.
		/// </summary>
		public void Open(AutoresponderMessage message, bool header)
		{
			this.message = message;
			dirName = message.dirNameHtml;
			panelHeader.Visible = header;
			buttonHtml.Visible = true;
			textBoxFromName.Text = message.FromName;
			textBoxFromEmail.Text = message.FromEmail;
			textBoxSubject.Text = message.Message.Subject;
			comboBoxAttachments.Items.Clear();
			foreach (string fileName in message.AttachmentFileNames)
			{
				comboBoxAttachments.Items.Add(fileName);
			}
			buttonHtml.Checked = message.IsHtml;
			// Setting Checked raises CheckedChanged only when the value changes, so the handler is
			// called directly to set the Flash and Template buttons in every case.
			buttonHtml_CheckedChanged(this, EventArgs.Empty);
			// Called even for text messages, because it also resets baseUrl to this message's
			// folder.
			string page = ReadPage();
			// HTML messages prefer the saved page file and fall back to Message.HTMLBody when that
			// file is missing or empty; text messages show TextBody.
			textBoxBody.Text = !message.IsHtml ? message.Message.TextBody : page.Length > 0 ? page : message.Message.HTMLBody;
		}

		/// <summary>
		/// Opens the page of a folder, such as a template's, that is no message.
		/// </summary>
		public void Open(string dirName)
		{
			message = null;
			this.dirName = dirName;
			panelHeader.Visible = false;
			// A folder page is always HTML, so the switch is hidden and forced on.
			buttonHtml.Visible = false;
			buttonHtml.Checked = true;
			buttonHtml_CheckedChanged(this, EventArgs.Empty);
			textBoxBody.Text = ReadPage();
		}

		/// <summary>
		/// Writes the page into its folder and, for a message, the sender, subject and attachments,
		/// and builds the message from them. False, with the reason told, when it can't be saved.
		/// </summary>
		public bool Save()
		{
			try
			{
				HtmlEditorDocument document = new HtmlEditorDocument();
				document.IsHtml = buttonHtml.Checked;
				document.Html = textBoxBody.Text;
				// In HTML mode the plain-text part is derived by ToText; in text mode the box's
				// content serves as both parts.
				document.Text = document.IsHtml ? ToText(textBoxBody.Text) : textBoxBody.Text;
				document.Charset = "utf-8";
				document.BaseUrl = baseUrl;
				if (message == null)
				{
					new HTMLBuilder(dirName, document, m.Settings.DeleteScriptFromHtml).SaveSource();
					return true;
				}
				// The sender address is required only while the header is shown, and an address of
				// only spaces counts as empty.
				if (panelHeader.Visible && textBoxFromEmail.Text.Trim().Length == 0)
				{
					Dialogs.Warning("Enter the sender's e-mail address.");
					textBoxFromEmail.Select();
					return false;
				}
				message.FromName = textBoxFromName.Text.Trim();
				message.FromEmail = textBoxFromEmail.Text.Trim();
				message.Message.Subject = textBoxSubject.Text;
				// The message's list is replaced by the combo box items, so removals made in the
				// editor carry over.
				message.AttachmentFileNames.Clear();
				foreach (string fileName in comboBoxAttachments.Items)
				{
					message.AttachmentFileNames.Add(fileName);
				}
				if (document.IsHtml)
					message.SaveHTML(document);
				message.Build(dirName + "\\" + HTMLBuilder.FileName, document, message.LoadResources);
				message.FindTrackLinkCall();
				return true;
			}
			catch (Exception ex)
			{
				// Any failure is reported here and turned into false, so callers need only the
				// return value.
				ExMgr.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// The folder's saved page; its pictures are read from the folder.
		/// </summary>
		private string ReadPage()
		{
			// As a side effect, this discards any template folder that was chosen earlier.
			baseUrl = dirName + "\\";
			string fileName = dirName + "\\" + HTMLBuilder.FileName;
			// A missing page file gives an empty string, which the message Open treats as no saved
			// page.
			return File.Exists(fileName) ? File.ReadAllText(fileName) : "";
		}

		/// <summary>
		/// The text of a page, for the plain-text part that goes with it.
		/// </summary>
		private static string ToText(string html)
		{
			// Script and style blocks are removed along with their content; the backreference
			// makes the closing tag match the opening one, so '<style>p{}</style>Hi' becomes 'Hi'.
			string text = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			// Breaks and the ends of paragraphs, divs, rows and headings become CRLF before the
			// other tags are dropped, so '<p>A</p><p>B</p>' becomes 'A\r\nB\r\n', and the final
			// Trim leaves 'A\r\nB'.
			text = Regex.Replace(text, @"<(br|/p|/div|/tr|/h\d)\b[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			// Entities are decoded only after the tags are stripped, so an encoded &lt; in the
			// text ends up as a literal '<' instead of being taken for a tag.
			return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Trim();
		}

		#region Events processing
		private void buttonHtml_CheckedChanged(object sender, EventArgs e)
		{
			// Flash and templates insert HTML, so they are enabled only in HTML mode.
			buttonInsertFlash.Enabled = buttonTemplate.Enabled = buttonHtml.Checked;
		}

		/// <summary>
		/// The sender can be one that another message uses.
		/// </summary>
		private void buttonFroms_Click(object sender, EventArgs e)
		{
			if (m.FromDlg.Open() != DialogResult.OK)
				return;
			textBoxFromName.Text = m.FromDlg.FromName;
			textBoxFromEmail.Text = m.FromDlg.FromEmail;
		}

		private void buttonAddAttachment_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "All files (*.*)|*.*";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				comboBoxAttachments.SelectedIndex = comboBoxAttachments.Items.Add(dlg.FileName);
		}

		private void buttonRemoveAttachment_Click(object sender, EventArgs e)
		{
			if (comboBoxAttachments.SelectedIndex >= 0)
				comboBoxAttachments.Items.RemoveAt(comboBoxAttachments.SelectedIndex);
		}

		/// <summary>
		/// A Flash movie from the disk is copied into the page's folder when the page is saved.
		/// </summary>
		private void buttonInsertFlash_Click(object sender, EventArgs e)
		{
			InsertFlashDlg dlg = new InsertFlashDlg();
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			// A file on disk becomes an absolute file URI; otherwise the name is inserted as
			// typed.
			string src = dlg.IsDisk ? new Uri(Path.GetFullPath(dlg.FileName)).AbsoluteUri : dlg.FileName;
			// Replaces the current selection, or inserts at the caret when nothing is selected.
			textBoxBody.SelectedText = string.Format("<embed src=\"{0}\" type=\"application/x-shockwave-flash\"></embed>", src);
		}

		private void buttonTemplate_DropDownOpening(object sender, EventArgs e)
		{
			// Rebuilt each time the list opens, so templates added in the meantime appear.
			buttonTemplate.DropDownItems.Clear();
			foreach (string name in m.Templates)
			{
				buttonTemplate.DropDownItems.Add(name);
			}
		}

		/// <summary>
		/// The template's page takes the place of the page; its pictures are read from the
		/// template's folder until the page is saved.
		/// </summary>
		private void buttonTemplate_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				textBoxBody.Text = File.ReadAllText(m.Templates.GetFileName(e.ClickedItem.Text));
				// Set only after the read succeeds, so a failed read leaves both the body and
				// baseUrl unchanged.
				baseUrl = m.Templates.GetDirName(e.ClickedItem.Text) + "\\";
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		#endregion
	}
}
