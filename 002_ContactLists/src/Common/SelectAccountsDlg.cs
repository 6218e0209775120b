/*
 * Lets the user tick accounts from one list and appends copies of the ticked ones to another. Each
 * line shows Name (User@Host). On OK every field is copied into a new Account, so the target holds
 * objects separate from the source. Cancel leaves to unchanged.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Lists accounts already in use elsewhere (the other autoresponders' accounts); OK copies the
	/// checked ones into the target list, each as an account of its own.
	/// </summary>
	public class SelectAccountsDlg : DialogBase
	{
		private Label label;
		private CheckedListBox checkedListBox;
		private Button buttonOK;
		private Button buttonCancel;

		public SelectAccountsDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.checkedListBox = new System.Windows.Forms.CheckedListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(12, 9);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(300, 16);
			this.label.Text = "Check the accounts to add:";
			// 
			// checkedListBox
			// 
			this.checkedListBox.CheckOnClick = true;
			this.checkedListBox.Location = new System.Drawing.Point(12, 28);
			this.checkedListBox.Name = "checkedListBox";
			this.checkedListBox.Size = new System.Drawing.Size(300, 160);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(156, 198);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 198);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// SelectAccountsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 232);
			this.Controls.Add(this.label);
			this.Controls.Add(this.checkedListBox);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "SelectAccountsDlg";
			this.Text = "Select Accounts";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Accounts from, Accounts to)
		{
			checkedListBox.Items.Clear();
			for (int i = 0; i < from.Count; i++)
				checkedListBox.Items.Add(string.Format("{0} ({1}@{2})", from[i].Name, from[i].User, from[i].Host));
			if (ShowDialog() != DialogResult.OK)
				return DialogResult.Cancel;
			// The list was filled in from's order, so each checked index i points straight at
			// from[i].
			foreach (int i in checkedListBox.CheckedIndices)
			{
				Account account = new Account();
				account.Name = from[i].Name;
				account.User = from[i].User;
				account.Password = from[i].Password;
				account.Host = from[i].Host;
				account.Port = from[i].Port;
				account.UseSSL = from[i].UseSSL;
				account.LeaveMessagesOnServer = from[i].LeaveMessagesOnServer;
				to.Add(account);
			}
			return DialogResult.OK;
		}
	}
}
