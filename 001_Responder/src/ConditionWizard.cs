/*
 * Shows a modal dialog where the user picks which message field a "contains word" condition checks
 * and enters the word, then writes both into a caller-supplied Condition. Open stores that object,
 * selects the "Condition" tab and shows the dialog. Do handles the Open and Next actions for that
 * tab. The shared radio-button handler keeps only the checked option's textbox visible and
 * focused.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common;

#endregion

namespace Responder
{
  /// <summary>
  /// Represents condition wizard.
  /// </summary>
  public class ConditionWizard : WizardBase
	{
    private RadioButton radioButtonFrom;
    private RadioButton radioButtonTo;
    private RadioButton radioButtonBody;
    private RadioButton radioButtonSubject;
    private TextBox textBoxFrom;
    private TextBox textBoxTo;
    private TextBox textBoxBody;
    private TextBox textBoxSubject;
    private TabPage tabPageCondition;
    private Container components = null;

    /// <summary>
    /// Stays null until Open assigns it. Do dereferences it on Next, so Open must run first.
    /// </summary>
    private Condition Condition;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ConditionWizard()
    {
      InitializeComponent();

      tabsHelper = new TabsHelper(this, xtraTabControl, panel);

      radioButtonSubject.Click += new System.EventHandler(radioButton_Click);
      radioButtonFrom.Click += new System.EventHandler(radioButton_Click);
      radioButtonTo.Click += new System.EventHandler(radioButton_Click);
      radioButtonBody.Click += new System.EventHandler(radioButton_Click);
    }

    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabPageCondition = new System.Windows.Forms.TabPage();
      this.textBoxSubject = new System.Windows.Forms.TextBox();
      this.textBoxBody = new System.Windows.Forms.TextBox();
      this.textBoxTo = new System.Windows.Forms.TextBox();
      this.textBoxFrom = new System.Windows.Forms.TextBox();
      this.radioButtonSubject = new System.Windows.Forms.RadioButton();
      this.radioButtonBody = new System.Windows.Forms.RadioButton();
      this.radioButtonTo = new System.Windows.Forms.RadioButton();
      this.radioButtonFrom = new System.Windows.Forms.RadioButton();
      this.panel.SuspendLayout();
      this.xtraTabControl.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.tabPageCondition.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonNext
      // 
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.Text = "Finish";
      // 
      // buttonPrev
      // 
      this.buttonPrev.Enabled = false;
      this.buttonPrev.Name = "buttonPrev";
      // 
      // buttonCancel
      // 
      this.buttonCancel.Name = "buttonCancel";
      // 
      // labelStep
      // 
      this.labelStep.Name = "labelStep";
      // 
      // panel
      // 
      this.panel.Name = "panel";
      this.panel.Size = new System.Drawing.Size(458, 189);
      // 
      // tabControl
      // 
      this.xtraTabControl.Controls.Add(this.tabPageCondition);
      this.xtraTabControl.Name = "tabControl";
      this.xtraTabControl.Size = new System.Drawing.Size(458, 189);
      // 
      // labelDescription
      // 
      this.labelDescription.Name = "labelDescription";
      // 
      // panelButtons
      // 
      this.panelButtons.Location = new System.Drawing.Point(0, 247);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(458, 48);
      // 
      // tabPageCondition
      // 
      this.tabPageCondition.Controls.Add(this.textBoxSubject);
      this.tabPageCondition.Controls.Add(this.textBoxBody);
      this.tabPageCondition.Controls.Add(this.textBoxTo);
      this.tabPageCondition.Controls.Add(this.textBoxFrom);
      this.tabPageCondition.Controls.Add(this.radioButtonSubject);
      this.tabPageCondition.Controls.Add(this.radioButtonBody);
      this.tabPageCondition.Controls.Add(this.radioButtonTo);
      this.tabPageCondition.Controls.Add(this.radioButtonFrom);
      this.tabPageCondition.Location = new System.Drawing.Point(4, 22);
      this.tabPageCondition.Name = "tabPageCondition";
      this.tabPageCondition.Size = new System.Drawing.Size(450, 163);
      this.tabPageCondition.TabIndex = 0;
      this.tabPageCondition.Text = "Condition";
      // 
      // textBoxSubject
      // 
      this.textBoxSubject.Location = new System.Drawing.Point(248, 18);
      this.textBoxSubject.Name = "textBoxSubject";
      this.textBoxSubject.Size = new System.Drawing.Size(184, 21);
      this.textBoxSubject.TabIndex = 7;
      this.textBoxSubject.Text = "";
      // 
      // textBoxBody
      // 
      this.textBoxBody.Location = new System.Drawing.Point(236, 50);
      this.textBoxBody.Name = "textBoxBody";
      this.textBoxBody.Size = new System.Drawing.Size(184, 21);
      this.textBoxBody.TabIndex = 6;
      this.textBoxBody.Text = "";
      // 
      // textBoxTo
      // 
      this.textBoxTo.Location = new System.Drawing.Point(178, 114);
      this.textBoxTo.Name = "textBoxTo";
      this.textBoxTo.Size = new System.Drawing.Size(184, 21);
      this.textBoxTo.TabIndex = 5;
      this.textBoxTo.Text = "";
      // 
      // textBoxFrom
      // 
      this.textBoxFrom.Location = new System.Drawing.Point(190, 82);
      this.textBoxFrom.Name = "textBoxFrom";
      this.textBoxFrom.Size = new System.Drawing.Size(184, 21);
      this.textBoxFrom.TabIndex = 4;
      this.textBoxFrom.Text = "";
      // 
      // radioButtonSubject
      // 
      this.radioButtonSubject.Checked = true;
      this.radioButtonSubject.Location = new System.Drawing.Point(22, 18);
      this.radioButtonSubject.Name = "radioButtonSubject";
      this.radioButtonSubject.Size = new System.Drawing.Size(226, 24);
      this.radioButtonSubject.TabIndex = 3;
      this.radioButtonSubject.TabStop = true;
      this.radioButtonSubject.Text = "Message Subject contains specified word";
      // 
      // radioButtonBody
      // 
      this.radioButtonBody.Location = new System.Drawing.Point(22, 50);
      this.radioButtonBody.Name = "radioButtonBody";
      this.radioButtonBody.Size = new System.Drawing.Size(214, 24);
      this.radioButtonBody.TabIndex = 2;
      this.radioButtonBody.Text = "Message Body contains specified word";
      // 
      // radioButtonTo
      // 
      this.radioButtonTo.Location = new System.Drawing.Point(22, 114);
      this.radioButtonTo.Name = "radioButtonTo";
      this.radioButtonTo.Size = new System.Drawing.Size(154, 24);
      this.radioButtonTo.TabIndex = 1;
      this.radioButtonTo.Text = "Message To email address";
      // 
      // radioButtonFrom
      // 
      this.radioButtonFrom.Location = new System.Drawing.Point(22, 82);
      this.radioButtonFrom.Name = "radioButtonFrom";
      this.radioButtonFrom.Size = new System.Drawing.Size(168, 24);
      this.radioButtonFrom.TabIndex = 0;
      this.radioButtonFrom.Text = "Message From email address";
      // 
      // ConditionWizard
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.ClientSize = new System.Drawing.Size(458, 295);
      this.Name = "ConditionWizard";
      this.Text = "Condition Wizard";
      this.panel.ResumeLayout(false);
      this.xtraTabControl.ResumeLayout(false);
      this.panelButtons.ResumeLayout(false);
      this.tabPageCondition.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    public DialogResult Open(Condition condition)
    {
      Condition = condition;
      // The tab is chosen before ShowDialog, so the first page is in place when the dialog
      // appears.
      Go("Condition");

      return ShowDialog();
    }

    protected override void Do(ActionType actionType)
    {
      // Actions on any other tab name are ignored.
      if (tabsHelper.curTabName == "Condition")
      {
        switch (actionType)
        {
          case ActionType.Open:
            labelStep.Text = "Select codition";
            labelDescription.Text = "Select condition from list and enter additional data";
            // Null sender and arguments are harmless here because the handler reads neither. The
            // call hides the textboxes of the unchecked options when the page opens.
            radioButton_Click(null, null);
            break;

          case ActionType.Next:
            // Only the checked option's textbox is copied. For example, with Body checked and
            // "invoice" typed, the condition gets field "Body" and word "invoice". If no option is
            // checked, field and word keep their previous values.
            Condition.Type = ConditionType.Contains;
            if (radioButtonSubject.Checked)
            {
              Condition.field = "Subject";
              Condition.word = textBoxSubject.Text;
            }
            else if (radioButtonBody.Checked)
            {
              Condition.field = "Body";
              Condition.word = textBoxBody.Text;
            }
            else if (radioButtonFrom.Checked)
            {
              Condition.field = "From";
              Condition.word = textBoxFrom.Text;
            }
            else if (radioButtonTo.Checked)
            {
              Condition.field = "To";
              Condition.word = textBoxTo.Text;
            }
            // This value is what ShowDialog returns from Open once Close runs.
            DialogResult = DialogResult.OK;
            Close();
            break;
        }
      }
    }

    private void radioButton_Click(object sender, System.EventArgs e)
    {
      textBoxSubject.Visible = radioButtonSubject.Checked;
      textBoxBody.Visible = radioButtonBody.Checked;
      textBoxFrom.Visible = radioButtonFrom.Checked;
      textBoxTo.Visible = radioButtonTo.Checked;
      if (radioButtonSubject.Checked)
        textBoxSubject.Select();
      else if (radioButtonBody.Checked)
        textBoxBody.Select();
      else if (radioButtonFrom.Checked)
        textBoxFrom.Select();
      else if (radioButtonTo.Checked)
        textBoxTo.Select();
    }
	}
}
