/*
 * Edits a set of forwarded-message options in a modal dialog. Open copies the options into check
 * boxes, text boxes and four private header/footer fields, then shows the form. The header and
 * footer link labels open InsertHeaderFooterDlg and update only those private fields. When OK
 * passes its checks on the From and To boxes, Save writes every control and private field back
 * into the options held from Open. Cancel closes without writing, so edits made in the sub-dialogs
 * are dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Responder
{
	/// <summary>
	/// Summary description for ForwardedMessageOptionsDlg.
	/// </summary>
	public class ForwardedMessageOptionsDlg : Common.DialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel linkLabelHeader;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.LinkLabel linkLabelFooter;
		private System.Windows.Forms.CheckBox checkBoxStrip_attachments;
		private System.Windows.Forms.CheckBox checkBoxConvert_message;
		private System.Windows.Forms.CheckBox checkBoxOverride_From;
		private System.Windows.Forms.CheckBox checkBoxSign_message;
		private System.Windows.Forms.CheckBox checkBoxOverride_ReturnPath;
		private System.Windows.Forms.CheckBox checkBoxOverride_Subject;
		private System.Windows.Forms.CheckBox checkBoxOverride_To;
		private System.Windows.Forms.CheckBox checkBoxOverride_ReplyTo;
		private System.Windows.Forms.CheckBox checkBoxAdd_header;
		private System.Windows.Forms.CheckBox checkBoxAdd_footer;
		private System.Windows.Forms.TextBox textBoxOverride_From;
		private System.Windows.Forms.TextBox textBoxOverride_ReplyTo;
		private System.Windows.Forms.TextBox textBoxOverride_To;
		private System.Windows.Forms.TextBox textBoxOverride_Subject;
		private System.Windows.Forms.TextBox textBoxOverride_ReturnPath;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button buttonOK;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;
    /// <summary>
    /// Options object given to Open; Save writes into it, so Open must run before OK can be
    /// clicked.
    /// </summary>
    private ForwardedMessageOptions options;

    /// <summary>
    /// Working copies of the header and footer text and their HTML flags. Open loads them and the
    /// link-label handlers change them, but only Save copies them into the options, so a Cancel
    /// leaves the options untouched.
    /// </summary>
    private string tempHeaderText;
    private string tempFootertext;
    private bool tempHeaderHtml;
    private bool tempFooterHtml;

    public ForwardedMessageOptionsDlg()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.checkBoxOverride_From = new System.Windows.Forms.CheckBox();
      this.checkBoxSign_message = new System.Windows.Forms.CheckBox();
      this.checkBoxOverride_ReturnPath = new System.Windows.Forms.CheckBox();
      this.checkBoxOverride_Subject = new System.Windows.Forms.CheckBox();
      this.checkBoxOverride_To = new System.Windows.Forms.CheckBox();
      this.checkBoxOverride_ReplyTo = new System.Windows.Forms.CheckBox();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.textBoxOverride_From = new System.Windows.Forms.TextBox();
      this.textBoxOverride_ReplyTo = new System.Windows.Forms.TextBox();
      this.textBoxOverride_To = new System.Windows.Forms.TextBox();
      this.textBoxOverride_Subject = new System.Windows.Forms.TextBox();
      this.textBoxOverride_ReturnPath = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.checkBoxStrip_attachments = new System.Windows.Forms.CheckBox();
      this.checkBoxAdd_header = new System.Windows.Forms.CheckBox();
      this.checkBoxConvert_message = new System.Windows.Forms.CheckBox();
      this.linkLabelHeader = new System.Windows.Forms.LinkLabel();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.linkLabelFooter = new System.Windows.Forms.LinkLabel();
      this.checkBoxAdd_footer = new System.Windows.Forms.CheckBox();
      this.button2 = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "Header customization";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 184);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(120, 16);
      this.label2.TabIndex = 1;
      this.label2.Text = "Message customization";
      // 
      // label3
      // 
      this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label3.Location = new System.Drawing.Point(120, 16);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(200, 2);
      this.label3.TabIndex = 2;
      // 
      // checkBoxOverride_From
      // 
      this.checkBoxOverride_From.Location = new System.Drawing.Point(32, 32);
      this.checkBoxOverride_From.Name = "checkBoxOverride_From";
      this.checkBoxOverride_From.Size = new System.Drawing.Size(136, 24);
      this.checkBoxOverride_From.TabIndex = 4;
      this.checkBoxOverride_From.Text = "Override the From line";
      // 
      // checkBoxSign_message
      // 
      this.checkBoxSign_message.Location = new System.Drawing.Point(32, 152);
      this.checkBoxSign_message.Name = "checkBoxSign_message";
      this.checkBoxSign_message.Size = new System.Drawing.Size(136, 24);
      this.checkBoxSign_message.TabIndex = 5;
      this.checkBoxSign_message.Text = "Sign the message";
      // 
      // checkBoxOverride_ReturnPath
      // 
      this.checkBoxOverride_ReturnPath.Location = new System.Drawing.Point(32, 128);
      this.checkBoxOverride_ReturnPath.Name = "checkBoxOverride_ReturnPath";
      this.checkBoxOverride_ReturnPath.Size = new System.Drawing.Size(152, 24);
      this.checkBoxOverride_ReturnPath.TabIndex = 6;
      this.checkBoxOverride_ReturnPath.Text = "Override the Return-Path";
      // 
      // checkBoxOverride_Subject
      // 
      this.checkBoxOverride_Subject.Location = new System.Drawing.Point(32, 104);
      this.checkBoxOverride_Subject.Name = "checkBoxOverride_Subject";
      this.checkBoxOverride_Subject.Size = new System.Drawing.Size(136, 24);
      this.checkBoxOverride_Subject.TabIndex = 7;
      this.checkBoxOverride_Subject.Text = "Override the Subject";
      // 
      // checkBoxOverride_To
      // 
      this.checkBoxOverride_To.Location = new System.Drawing.Point(32, 80);
      this.checkBoxOverride_To.Name = "checkBoxOverride_To";
      this.checkBoxOverride_To.Size = new System.Drawing.Size(136, 24);
      this.checkBoxOverride_To.TabIndex = 8;
      this.checkBoxOverride_To.Text = "Override the To line";
      // 
      // checkBoxOverride_ReplyTo
      // 
      this.checkBoxOverride_ReplyTo.Location = new System.Drawing.Point(32, 56);
      this.checkBoxOverride_ReplyTo.Name = "checkBoxOverride_ReplyTo";
      this.checkBoxOverride_ReplyTo.Size = new System.Drawing.Size(160, 24);
      this.checkBoxOverride_ReplyTo.TabIndex = 9;
      this.checkBoxOverride_ReplyTo.Text = "Override the Reply-To line";
      // 
      // textBoxOverride_From
      // 
      this.textBoxOverride_From.Location = new System.Drawing.Point(184, 32);
      this.textBoxOverride_From.Name = "textBoxOverride_From";
      this.textBoxOverride_From.Size = new System.Drawing.Size(136, 21);
      this.textBoxOverride_From.TabIndex = 10;
      this.textBoxOverride_From.Text = "";
      // 
      // textBoxOverride_ReplyTo
      // 
      this.textBoxOverride_ReplyTo.Location = new System.Drawing.Point(184, 56);
      this.textBoxOverride_ReplyTo.Name = "textBoxOverride_ReplyTo";
      this.textBoxOverride_ReplyTo.Size = new System.Drawing.Size(136, 21);
      this.textBoxOverride_ReplyTo.TabIndex = 11;
      this.textBoxOverride_ReplyTo.Text = "";
      // 
      // textBoxOverride_To
      // 
      this.textBoxOverride_To.Location = new System.Drawing.Point(184, 80);
      this.textBoxOverride_To.Name = "textBoxOverride_To";
      this.textBoxOverride_To.Size = new System.Drawing.Size(136, 21);
      this.textBoxOverride_To.TabIndex = 12;
      this.textBoxOverride_To.Text = "";
      // 
      // textBoxOverride_Subject
      // 
      this.textBoxOverride_Subject.Location = new System.Drawing.Point(184, 104);
      this.textBoxOverride_Subject.Name = "textBoxOverride_Subject";
      this.textBoxOverride_Subject.Size = new System.Drawing.Size(136, 21);
      this.textBoxOverride_Subject.TabIndex = 13;
      this.textBoxOverride_Subject.Text = "";
      // 
      // textBoxOverride_ReturnPath
      // 
      this.textBoxOverride_ReturnPath.Location = new System.Drawing.Point(184, 128);
      this.textBoxOverride_ReturnPath.Name = "textBoxOverride_ReturnPath";
      this.textBoxOverride_ReturnPath.Size = new System.Drawing.Size(136, 21);
      this.textBoxOverride_ReturnPath.TabIndex = 14;
      this.textBoxOverride_ReturnPath.Text = "";
      // 
      // label4
      // 
      this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.label4.Location = new System.Drawing.Point(128, 192);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(192, 2);
      this.label4.TabIndex = 15;
      // 
      // checkBoxStrip_attachments
      // 
      this.checkBoxStrip_attachments.Location = new System.Drawing.Point(32, 232);
      this.checkBoxStrip_attachments.Name = "checkBoxStrip_attachments";
      this.checkBoxStrip_attachments.Size = new System.Drawing.Size(248, 24);
      this.checkBoxStrip_attachments.TabIndex = 21;
      this.checkBoxStrip_attachments.Text = "Strip binary attachments from the message";
      // 
      // checkBoxAdd_header
      // 
      this.checkBoxAdd_header.Location = new System.Drawing.Point(32, 256);
      this.checkBoxAdd_header.Name = "checkBoxAdd_header";
      this.checkBoxAdd_header.Size = new System.Drawing.Size(48, 24);
      this.checkBoxAdd_header.TabIndex = 20;
      this.checkBoxAdd_header.Text = "Add";
      // 
      // checkBoxConvert_message
      // 
      this.checkBoxConvert_message.Location = new System.Drawing.Point(32, 208);
      this.checkBoxConvert_message.Name = "checkBoxConvert_message";
      this.checkBoxConvert_message.Size = new System.Drawing.Size(200, 24);
      this.checkBoxConvert_message.TabIndex = 16;
      this.checkBoxConvert_message.Text = "Convert the message to plain text";
      // 
      // linkLabelHeader
      // 
      this.linkLabelHeader.Location = new System.Drawing.Point(72, 260);
      this.linkLabelHeader.Name = "linkLabelHeader";
      this.linkLabelHeader.Size = new System.Drawing.Size(44, 16);
      this.linkLabelHeader.TabIndex = 22;
      this.linkLabelHeader.TabStop = true;
      this.linkLabelHeader.Text = "header";
      this.linkLabelHeader.Click += new System.EventHandler(this.linkLabelHeader_Click);
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(112, 260);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(86, 16);
      this.label5.TabIndex = 23;
      this.label5.Text = "to the message";
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(108, 284);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(86, 16);
      this.label6.TabIndex = 26;
      this.label6.Text = "to the message";
      // 
      // linkLabelFooter
      // 
      this.linkLabelFooter.Location = new System.Drawing.Point(72, 284);
      this.linkLabelFooter.Name = "linkLabelFooter";
      this.linkLabelFooter.Size = new System.Drawing.Size(44, 16);
      this.linkLabelFooter.TabIndex = 25;
      this.linkLabelFooter.TabStop = true;
      this.linkLabelFooter.Text = "footer";
      this.linkLabelFooter.Click += new System.EventHandler(this.linkLabelFooter_Click);
      // 
      // checkBoxAdd_footer
      // 
      this.checkBoxAdd_footer.Location = new System.Drawing.Point(32, 280);
      this.checkBoxAdd_footer.Name = "checkBoxAdd_footer";
      this.checkBoxAdd_footer.Size = new System.Drawing.Size(48, 24);
      this.checkBoxAdd_footer.TabIndex = 24;
      this.checkBoxAdd_footer.Text = "Add";
      // 
      // button2
      // 
      this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button2.Location = new System.Drawing.Point(246, 310);
      this.button2.Name = "button2";
      this.button2.TabIndex = 28;
      this.button2.Text = "Cancel";
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(170, 310);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.TabIndex = 27;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // ForwardedMessageOptionsDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.ClientSize = new System.Drawing.Size(338, 345);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.linkLabelFooter);
      this.Controls.Add(this.checkBoxAdd_footer);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.linkLabelHeader);
      this.Controls.Add(this.checkBoxStrip_attachments);
      this.Controls.Add(this.checkBoxAdd_header);
      this.Controls.Add(this.checkBoxConvert_message);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.textBoxOverride_ReturnPath);
      this.Controls.Add(this.textBoxOverride_Subject);
      this.Controls.Add(this.textBoxOverride_To);
      this.Controls.Add(this.textBoxOverride_ReplyTo);
      this.Controls.Add(this.textBoxOverride_From);
      this.Controls.Add(this.checkBoxOverride_ReplyTo);
      this.Controls.Add(this.checkBoxOverride_To);
      this.Controls.Add(this.checkBoxOverride_Subject);
      this.Controls.Add(this.checkBoxOverride_ReturnPath);
      this.Controls.Add(this.checkBoxSign_message);
      this.Controls.Add(this.checkBoxOverride_From);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Name = "ForwardedMessagePropertiesDlg";
      this.Text = "Forwarded Message Options";
      this.ResumeLayout(false);

		}
		#endregion

    public System.Windows.Forms.DialogResult Open(ForwardedMessageOptions forwardedMessageOptions)
    {
      // If reading any option throws, the error goes to Common.ExMgr.Error and the dialog is still
      // shown. The controls set before the failure are filled and the rest are left as they were.
      try
      {
        options = forwardedMessageOptions;

        checkBoxOverride_From.Checked = options.From.Override;
        checkBoxOverride_ReplyTo.Checked = options.ReplyTo.Override;
        checkBoxOverride_To.Checked = options.To.Override;
        checkBoxOverride_Subject.Checked = options.Subject.Override;
        checkBoxOverride_ReturnPath.Checked = options.ReturnPath.Override;
        checkBoxSign_message.Checked = options.SignMessage;
        checkBoxConvert_message.Checked = options.ConvertMessage;
        checkBoxStrip_attachments.Checked = options.StripAttachments;
        checkBoxAdd_header.Checked = options.AddHeader;
        checkBoxAdd_footer.Checked = options.AddFooter;

        tempHeaderText = options.HeaderText;
        tempHeaderHtml = options.HeaderHtml;
        tempFootertext = options.FooterText;
        tempFooterHtml = options.FooterHtml;

        textBoxOverride_From.Text = options.From.Text;
        textBoxOverride_ReplyTo.Text = options.ReplyTo.Text;
        textBoxOverride_To.Text = options.To.Text;
        textBoxOverride_Subject.Text = options.Subject.Text;
        textBoxOverride_ReturnPath.Text = options.ReturnPath.Text;
      }
      catch (Exception e)
      {
        Common.ExMgr.Error(e);
      }
      // Blocks until the form closes. The result is OK only when buttonOK_Click got past its
      // checks; the Cancel button or closing the window gives Cancel.
      return ShowDialog();
    }

    private void linkLabelHeader_Click(object sender, System.EventArgs e)
    {
      InsertHeaderFooterDlg dlg = new InsertHeaderFooterDlg();
      dlg.labelText.Text = "Header text:";
      dlg.Text = "Message Header Properties";
      // The sub-dialog starts from the current working copy, so repeated edits build on each
      // other; the working copy changes only if it returns OK.
      if(dlg.Open(tempHeaderText, tempHeaderHtml) == DialogResult.OK)
      {
        tempHeaderText = dlg.textBoxText.Text;
        tempHeaderHtml = dlg.checkBoxHtmlSource.Checked;
      }
      // A new sub-dialog is created on each click and released here once its values have been
      // read.
      dlg.Dispose();
    }

    /// <summary>
    /// Same flow as the header handler, but against the footer working copy.
    /// </summary>
    private void linkLabelFooter_Click(object sender, System.EventArgs e)
    {
      InsertHeaderFooterDlg dlg = new InsertHeaderFooterDlg();
      dlg.labelText.Text = "Footer text:";
      dlg.Text = "Message Footer Properties";
      if(dlg.Open(tempFootertext, tempFooterHtml) == DialogResult.OK)
      {
        tempFootertext = dlg.textBoxText.Text;
        tempFooterHtml = dlg.checkBoxHtmlSource.Checked;
      }
      dlg.Dispose();
    }

    /// <summary>
    /// Copies every control and working field into the options; it is called only after the checks
    /// in buttonOK_Click pass.
    /// </summary>
    private void Save()
    {
      // Each chained assignment gives both the option's Override flag and the matching text box's
      // Enabled property the check box state.
      options.From.Override = textBoxOverride_From.Enabled = checkBoxOverride_From.Checked;
      options.ReplyTo.Override = textBoxOverride_ReplyTo.Enabled = checkBoxOverride_ReplyTo.Checked;
      options.To.Override = textBoxOverride_To.Enabled = checkBoxOverride_To.Checked;
      options.Subject.Override = textBoxOverride_Subject.Enabled = checkBoxOverride_Subject.Checked;
      options.ReturnPath.Override = textBoxOverride_ReturnPath.Enabled = checkBoxOverride_ReturnPath.Checked;
      options.SignMessage = checkBoxSign_message.Checked;
      options.ConvertMessage = checkBoxConvert_message.Checked;
      options.StripAttachments = checkBoxStrip_attachments.Checked;
      options.AddHeader = checkBoxAdd_header.Checked;
      options.AddFooter = checkBoxAdd_footer.Checked;
      options.HeaderText = tempHeaderText;
      options.HeaderHtml = tempHeaderHtml;
      options.FooterText = tempFootertext;
      options.FooterHtml = tempFooterHtml;
    
      // The override texts are stored whether or not their Override flag is set.
      options.From.Text = textBoxOverride_From.Text;
      options.ReplyTo.Text = textBoxOverride_ReplyTo.Text;
      options.To.Text = textBoxOverride_To.Text;
      options.Subject.Text = textBoxOverride_Subject.Text;
      options.ReturnPath.Text = textBoxOverride_ReturnPath.Text;
    }

    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // An override is rejected only if its text is exactly empty, so a box holding spaces passes.
      // Only From and To are checked, and returning here keeps the dialog open with nothing saved.
      if(checkBoxOverride_From.Checked && textBoxOverride_From.Text.Length == 0)
      {
        Common.Dialogs.Warning("The From field cannot be empty. Please enter the email address.");
        return;
      }

      if(checkBoxOverride_To.Checked && textBoxOverride_To.Text.Length == 0)
      {
        Common.Dialogs.Warning("The To field cannot be empty. Please enter the email address.");
        return;
      }

      Save();
      // Setting DialogResult on a modal form closes it and makes ShowDialog in Open return OK.
      DialogResult = DialogResult.OK;
    }
  }
}
