/*
 * Modal editor for one block of header or footer text plus an HTML flag. The caller sets labelText
 * and the form title, then calls Open with the starting values. After an OK result the caller
 * reads textBoxText and checkBoxHtmlSource directly, which is why those fields are public.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Summary description for InsertHeaderFooterDlg.
	/// </summary>
	public class InsertHeaderFooterDlg : Common.DialogBase
	{
    public System.Windows.Forms.TextBox textBoxText;
    public System.Windows.Forms.CheckBox checkBoxHtmlSource;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Button buttonOK;
    public System.Windows.Forms.Label labelText;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;

    public InsertHeaderFooterDlg()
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
      this.textBoxText = new System.Windows.Forms.TextBox();
      this.labelText = new System.Windows.Forms.Label();
      this.checkBoxHtmlSource = new System.Windows.Forms.CheckBox();
      this.button2 = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // textBoxText
      // 
      this.textBoxText.Location = new System.Drawing.Point(8, 22);
      this.textBoxText.Multiline = true;
      this.textBoxText.Name = "textBoxText";
      this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxText.Size = new System.Drawing.Size(296, 152);
      this.textBoxText.TabIndex = 0;
      this.textBoxText.Text = "";
      // 
      // labelText
      // 
      this.labelText.AutoSize = true;
      this.labelText.Location = new System.Drawing.Point(8, 8);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(34, 17);
      this.labelText.TabIndex = 1;
      this.labelText.Text = "label1";
      // 
      // checkBoxHtmlSource
      // 
      this.checkBoxHtmlSource.Location = new System.Drawing.Point(8, 182);
      this.checkBoxHtmlSource.Name = "checkBoxHtmlSource";
      this.checkBoxHtmlSource.Size = new System.Drawing.Size(88, 24);
      this.checkBoxHtmlSource.TabIndex = 2;
      this.checkBoxHtmlSource.Text = "Html source";
      // 
      // button2
      // 
      this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button2.Location = new System.Drawing.Point(230, 214);
      this.button2.Name = "button2";
      this.button2.TabIndex = 30;
      this.button2.Text = "Cancel";
      // 
      // buttonOK
      // 
      this.buttonOK.Location = new System.Drawing.Point(150, 214);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.TabIndex = 29;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // HeaderFooterPropertiesDlg
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.ClientSize = new System.Drawing.Size(314, 245);
      this.Controls.Add(this.textBoxText);
      this.Controls.Add(this.button2);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.checkBoxHtmlSource);
      this.Controls.Add(this.labelText);
      this.Name = "HeaderFooterPropertiesDlg";
      this.Text = "HeaderFooterPropertiesDlg";
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Loads the given text and flag into the controls before showing. After the form closes, the
    /// controls keep whatever the user entered, for the caller to read.
    /// </summary>
    public System.Windows.Forms.DialogResult Open(string HeaderFooterText, bool isHtmlSource)
    {
      textBoxText.Text = HeaderFooterText;
      checkBoxHtmlSource.Checked = isHtmlSource;
      return ShowDialog();
    }

    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // No checks: any text, including empty, is accepted and closes the form with OK; Cancel
      // comes from button2's DialogResult.
      DialogResult = DialogResult.OK;
    }
  }
}
