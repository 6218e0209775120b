/*
 * Modal dialog for choosing which followup message index comes next: Open lists the indices 0 to
 * Count - 1 of the given messages, and OK stores the chosen one in FollowUp.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Responder
{
    public class SetFollowupDlg : Common.DialogBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ComboBox comboBoxNextFollowup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Set only when OK is clicked; after Cancel it keeps its earlier value.
        /// </summary>
        public int FollowUp;

        public SetFollowupDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxNextFollowup = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxNextFollowup
            // 
            this.comboBoxNextFollowup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNextFollowup.Location = new System.Drawing.Point(36, 46);
            this.comboBoxNextFollowup.Name = "comboBoxNextFollowup";
            this.comboBoxNextFollowup.Size = new System.Drawing.Size(253, 21);
            this.comboBoxNextFollowup.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 17);
            this.label1.TabIndex = 14;
            this.label1.Text = "Next followup message";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(170, 92);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 17;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(94, 92);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 16;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // SetFollowupDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(342, 133);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxNextFollowup);
            this.Controls.Add(this.label1);
            this.Name = "SetFollowupDlg";
            this.Text = "Next followup message";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Needs at least one message, since selecting index 0 of an empty list throws. The result
        /// is OK only through buttonOK_Click.
        /// </summary>
        public DialogResult Open(AutoresponderMessages messages)
        {
            for (int i = 0; i < messages.Count; i++)
			{
                comboBoxNextFollowup.Items.Add(i);
			}
            comboBoxNextFollowup.SelectedIndex = 0;
            return this.ShowDialog();
        }

        /// <summary>
        /// buttonOK has no DialogResult of its own, so setting it here is what closes the dialog
        /// with OK. The items are the indices themselves, so the selected item converts straight to
        /// the index.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.FollowUp = Convert.ToInt32(comboBoxNextFollowup.SelectedItem);
            this.DialogResult = DialogResult.OK;
        }
    }
}
