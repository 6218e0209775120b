/*
 * Runs a modal wizard that asks where recipients come from. Choosing Contacts on the first page
 * ends the dialog with OK at once. Choosing Single Address leads to a second page with a multiline
 * box for addresses, which must be non-empty before OK is returned. Do dispatches on the current
 * page name and the action, and any exception raised there goes to ExMgr.Error. While Contacts is
 * selected, the Next button reads Send, because pressing it then finishes the wizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Common;

namespace Responder
{
	public class SendToWizard : WizardBase
	{
        private TabPage tabPageType;
        private TabPage tabPageSingleAddress;
        private GroupBox groupBox1;
        private RadioButton radioButtonAddress;
        private RadioButton radioButtonContacts;
        private TextBox EmailtextBox;
        private Label label1;
        private Container components = null;

		public SendToWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Needs the tab control and panel created by InitializeComponent, so it must come
			// after that call.
			tabsHelper = new TabsHelper (this, xtraTabControl, panel);
		}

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
            this.tabPageType = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonContacts = new System.Windows.Forms.RadioButton();
            this.radioButtonAddress = new System.Windows.Forms.RadioButton();
            this.tabPageSingleAddress = new System.Windows.Forms.TabPage();
            this.EmailtextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.xtraTabControl.SuspendLayout();
            this.tabPageType.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageSingleAddress.SuspendLayout();
            // 
            // buttonNext
            // 
            this.buttonNext.Name = "buttonNext";
            // 
            // buttonPrev
            // 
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
            this.panel.Size = new System.Drawing.Size(402, 142);
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Controls.Add(this.tabPageType);
            this.xtraTabControl.Controls.Add(this.tabPageSingleAddress);
            this.xtraTabControl.Name = "tabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(402, 142);
            // 
            // labelDescription
            // 
            this.labelDescription.Name = "labelDescription";
            // 
            // panelButtons
            // 
            this.panelButtons.Location = new System.Drawing.Point(0, 200);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(402, 48);
            // 
            // tabPageType
            // 
            this.tabPageType.Controls.Add(this.groupBox1);
            this.tabPageType.Location = new System.Drawing.Point(4, 22);
            this.tabPageType.Name = "tabPageType";
            this.tabPageType.Size = new System.Drawing.Size(394, 116);
            this.tabPageType.TabIndex = 0;
            this.tabPageType.Text = "Type";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonContacts);
            this.groupBox1.Controls.Add(this.radioButtonAddress);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(316, 80);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Recipients source";
            // 
            // radioButtonContacts
            // 
            this.radioButtonContacts.Checked = true;
            this.radioButtonContacts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.radioButtonContacts.Location = new System.Drawing.Point(16, 18);
            this.radioButtonContacts.Name = "radioButtonContacts";
            this.radioButtonContacts.Size = new System.Drawing.Size(160, 26);
            this.radioButtonContacts.TabIndex = 3;
            this.radioButtonContacts.TabStop = true;
            this.radioButtonContacts.Text = "Contacts";
            this.radioButtonContacts.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
            // 
            // radioButtonAddress
            // 
            this.radioButtonAddress.Location = new System.Drawing.Point(16, 48);
            this.radioButtonAddress.Name = "radioButtonAddress";
            this.radioButtonAddress.Size = new System.Drawing.Size(160, 26);
            this.radioButtonAddress.TabIndex = 5;
            this.radioButtonAddress.Text = "Single Address";
            this.radioButtonAddress.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
            // 
            // tabPageSingleAddress
            // 
            this.tabPageSingleAddress.Controls.Add(this.EmailtextBox);
            this.tabPageSingleAddress.Controls.Add(this.label1);
            this.tabPageSingleAddress.Location = new System.Drawing.Point(4, 22);
            this.tabPageSingleAddress.Name = "tabPageSingleAddress";
            this.tabPageSingleAddress.Size = new System.Drawing.Size(378, 144);
            this.tabPageSingleAddress.TabIndex = 1;
            this.tabPageSingleAddress.Text = "SingleAddress";
            // 
            // EmailtextBox
            // 
            this.EmailtextBox.Location = new System.Drawing.Point(16, 32);
            this.EmailtextBox.Multiline = true;
            this.EmailtextBox.Name = "EmailtextBox";
            this.EmailtextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.EmailtextBox.Size = new System.Drawing.Size(326, 72);
            this.EmailtextBox.TabIndex = 2;
            this.EmailtextBox.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Email addresses (each per line)";
            // 
            // SendToWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(402, 248);
            this.Name = "SendToWizard";
            this.Text = "Recipients Wizard";
            this.xtraTabControl.ResumeLayout(false);
            this.tabPageType.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabPageSingleAddress.ResumeLayout(false);

        }
        #endregion
				
		public DialogResult New()
		{
            Go("Type");
			// Shown modally with m.MainForm as owner; only the two OK branches in Do return OK
			// from here.
			return ShowDialog( m.MainForm );
		}

		override protected void Do( ActionType actionType )
		{
			try
			{				
				if( tabsHelper.curTabName == "Type" ) // general page
					switch( actionType )
					{
					case ActionType.Open:
						labelStep.Text = "Select Recipients Source";
						labelDescription.Text = "Select where your recipients were stored";
                        buttonPrev.Enabled = false;
						buttonNext.Text = NextText;						
						break;
					case ActionType.Next:
						// Contacts finishes immediately with no second page; Single Address moves
						// on to enter addresses.
						if( radioButtonContacts.Checked )
						{
							DialogResult = DialogResult.OK;
						}
						else if(radioButtonAddress.Checked)
						{
							Go("SingleAddress");
						}
												
						break;					
					}
				else if( tabsHelper.curTabName == "SingleAddress" ) 
					switch( actionType )
					{
					case ActionType.Open:
						labelStep.Text = "Enter email address";
						labelDescription.Text = "";
						buttonPrev.Enabled = true;
						buttonNext.Text = "OK";
						break;	
					case ActionType.Next:
						string email = EmailtextBox.Text;
						if( email != null && email.Length > 0 )
						{
							DialogResult = DialogResult.OK;
						}
						else
						{
							// Returning after the warning keeps the dialog open with the text box
							// focused for correction.
							Dialogs.ThreadSafeWarning( this, "Enter a valid email address.");
							EmailtextBox.Select();
							return;
						}
						
						break;	
					case ActionType.Prev:
						// Going back to the source page leaves the typed addresses in the text
						// box.
						Go("Type");		
						break;	
					}		
			}
			catch(Exception x)
			{				
				ExMgr.Error(x);
			}

		}

		private void radioButtonList_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons raise CheckedChanged on each switch, so this runs twice; it reads
			// the final Checked state, so the text ends up right either way.
			if(radioButtonContacts.Checked )
				buttonNext.Text = "Send";
			else
				buttonNext.Text = NextText;
		}
	}
}
