/*
 * Runs a two-page modal wizard that edits a follow-up message and then its sending interval. Open
 * stores the autoresponder and message, moves to the "Message" page and shows the dialog. Do,
 * overriding WizardBase, handles the Open, Next and Prev actions and picks its branch by the
 * current page name held in tabsHelper. The message page must save successfully before the
 * scheduler page is reached. Finishing saves the scheduler settings and returns OK.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Security.Permissions;

using Common;
using Timer = System.Windows.Forms.Timer;
using Network;
#endregion

namespace Responder
{
	public class MessageWizard : WizardBase
	{
		private TabPage tabPageMessage;
		private TabPage tabPageSheduler;
		private EmailEditBox emailEditorBox;
		private SchedulerTaskBox schedulerTaskBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		private Autoresponder autoresponder;
		public AutoresponderMessage message;
		public MessageWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Created after InitializeComponent because it needs the tab control and panel that
			// the designer code builds.
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.tabPageMessage = new System.Windows.Forms.TabPage();
			this.emailEditorBox = new Responder.EmailEditBox();
			this.tabPageSheduler = new System.Windows.Forms.TabPage();
			this.schedulerTaskBox = new Responder.SchedulerTaskBox();
			this.panel.SuspendLayout();
			this.xtraTabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.tabPageMessage.SuspendLayout();
			this.tabPageSheduler.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(657, 13);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Location = new System.Drawing.Point(576, 13);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(755, 13);
			// 
			// panel
			// 
			this.panel.Size = new System.Drawing.Size(842, 381);
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.Controls.Add(this.tabPageMessage);
			this.xtraTabControl.Controls.Add(this.tabPageSheduler);
			this.xtraTabControl.Size = new System.Drawing.Size(842, 381);
			// 
			// labelDescription
			// 
			this.labelDescription.Size = new System.Drawing.Size(727, 26);
			// 
			// panelButtons
			// 
			this.panelButtons.Location = new System.Drawing.Point(0, 439);
			this.panelButtons.Size = new System.Drawing.Size(842, 48);
			// 
			// tabPageMessage
			// 
			this.tabPageMessage.Controls.Add(this.emailEditorBox);
			this.tabPageMessage.Location = new System.Drawing.Point(4, 22);
			this.tabPageMessage.Name = "tabPageMessage";
			this.tabPageMessage.Size = new System.Drawing.Size(834, 355);
			this.tabPageMessage.TabIndex = 0;
			this.tabPageMessage.Text = "Message";
			// 
			// emailEditorBox
			// 
			this.emailEditorBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emailEditorBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.emailEditorBox.Location = new System.Drawing.Point(0, 0);
			this.emailEditorBox.Name = "emailEditorBox";
			this.emailEditorBox.Size = new System.Drawing.Size(834, 355);
			this.emailEditorBox.TabIndex = 0;
			// 
			// tabPageSheduler
			// 
			this.tabPageSheduler.Controls.Add(this.schedulerTaskBox);
			this.tabPageSheduler.Location = new System.Drawing.Point(4, 22);
			this.tabPageSheduler.Name = "tabPageSheduler";
			this.tabPageSheduler.Size = new System.Drawing.Size(378, 144);
			this.tabPageSheduler.TabIndex = 1;
			this.tabPageSheduler.Text = "Sheduler";
			// 
			// schedulerTaskBox
			// 
			this.schedulerTaskBox.Location = new System.Drawing.Point(8, 8);
			this.schedulerTaskBox.Name = "schedulerTaskBox";
			this.schedulerTaskBox.Size = new System.Drawing.Size(282, 86);
			this.schedulerTaskBox.TabIndex = 0;
			// 
			// MessageWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(842, 487);
			this.Name = "MessageWizard";
			this.Text = "MessageWizard";
			this.panel.ResumeLayout(false);
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.tabPageMessage.ResumeLayout(false);
			this.tabPageSheduler.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		public DialogResult Open(Autoresponder autoresponder, AutoresponderMessage message)
		{			
			this.autoresponder = autoresponder;
			this.message = message;			
			Go( "Message" );
			
			// Blocks until the dialog closes; in this class, OK is set only by Finish on the
			// scheduler page.
			return ShowDialog();
		}

		override protected void Do( ActionType actionType )
		{
			// Page names passed to Go must match these strings exactly, including the "Sheduler"
			// spelling, or no branch runs.
			if(tabsHelper.curTabName == "Message")
				switch( actionType )
				{
				case ActionType.Open:
					labelStep.Text = "Customize the follow-up message";
					labelDescription.Text = "";
                    buttonPrev.Enabled = false;
					buttonNext.Text = NextText;
					// Loads the message passed to Open into the editor on the first page.
					emailEditorBox.Open(message, true);
					break;
				case ActionType.Next:
					// If the editor refuses to save, the wizard stays on this page and the
					// scheduler page is never shown.
					if(! emailEditorBox.Save()) return;
					Go("Sheduler");
					break;
				}//switch
			else if(tabsHelper.curTabName == "Sheduler")
				switch( actionType )
				{
					case ActionType.Open:
						labelStep.Text = "Specific time interval";
						labelDescription.Text = "Enter the time interval since the last follow-up message was sent to this lead.";
                        buttonPrev.Enabled = true;
						buttonNext.Text = "Finish";
						// Shows the schedule stored with the message being edited.
						schedulerTaskBox.Bind(message.SchedulerTask);
						break;
					case ActionType.Next:					
						schedulerTaskBox.Save();
						// Setting DialogResult on a modal form closes it, so ShowDialog in Open
						// returns OK here.
						DialogResult = DialogResult.OK;	
						break;
					case ActionType.Prev:				
						// Going back does not save scheduler edits; only Finish calls Save.
						Go("Message");
						break;
				}//switch			
		}

	}
}
