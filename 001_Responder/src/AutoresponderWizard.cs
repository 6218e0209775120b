/*
 * A one-page wizard for naming a new autoresponder. New resets the fields and the result, then
 * shows the dialog modally over the main window. Do handles Open by setting the headings for the
 * list's kind, and Next, the button labelled Finish, by creating the autoresponder.
 */
using System;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// Starts a new autoresponder: Finish creates it in the list New was given (simple or
	/// follow-up, which sets its Type) under the name and description entered, and adds it there.
	/// </summary>
	public class AutoresponderWizard : WizardBase
	{
		private TabPage tabPageAutoresponder;
		private Label labelName;
		private TextBox textBoxName;
		private Label labelDescription2;
		private TextBox textBoxDescription;

		private Autoresponders autoresponders;
		public Autoresponder Autoresponder;

		public AutoresponderWizard()
		{
			InitializeComponent();
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabPageAutoresponder = new System.Windows.Forms.TabPage("Autoresponder");
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelDescription2 = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// tabPageAutoresponder
			// 
			this.tabPageAutoresponder.Controls.Add(this.labelName);
			this.tabPageAutoresponder.Controls.Add(this.textBoxName);
			this.tabPageAutoresponder.Controls.Add(this.labelDescription2);
			this.tabPageAutoresponder.Controls.Add(this.textBoxDescription);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(22, 18);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(90, 16);
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(116, 15);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(300, 21);
			// 
			// labelDescription2
			// 
			this.labelDescription2.Location = new System.Drawing.Point(22, 48);
			this.labelDescription2.Name = "labelDescription2";
			this.labelDescription2.Size = new System.Drawing.Size(90, 16);
			this.labelDescription2.Text = "Description:";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(116, 45);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(300, 80);
			// 
			// AutoresponderWizard
			// 
			this.buttonNext.Text = FinishText;
			this.buttonPrev.Enabled = false;
			this.xtraTabControl.Controls.Add(this.tabPageAutoresponder);
			this.Name = "AutoresponderWizard";
			this.Text = "Autoresponder Wizard";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult New(Autoresponders autoresponders)
		{
			this.autoresponders = autoresponders;
			// Cleared so a cancelled run leaves nothing from an earlier one.
			Autoresponder = null;
			textBoxName.Text = textBoxDescription.Text = "";
			Go("Autoresponder");
			return ShowDialog(m.MainForm);
		}

		protected override void Do(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.Open:
					labelStep.Text = autoresponders == m.FollowupAutoresponders ? "New follow-up autoresponder" : "New autoresponder";
					labelDescription.Text = "Enter the name of the autoresponder and what it is for.";
					textBoxName.Select();
					break;
				case ActionType.Next:
					// A blank or all-space name keeps the wizard open; the name is stored trimmed,
					// and the description as typed.
					if (textBoxName.Text.Trim().Length == 0)
					{
						Dialogs.Warning("Please enter the name of the autoresponder.");
						return;
					}
					Autoresponder = new Autoresponder(autoresponders);
					Autoresponder.Name = textBoxName.Text.Trim();
					Autoresponder.Description = textBoxDescription.Text;
					// Added to the list in memory only; saving it is left to the caller.
					autoresponders.Add(Autoresponder);
					DialogResult = DialogResult.OK;
					break;
			}
		}
	}
}
