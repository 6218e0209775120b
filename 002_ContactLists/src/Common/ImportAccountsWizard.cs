/*
 * Two-page wizard that builds one POP3 Account from what the user types and appends it to the
 * Accounts list passed to Open. Open resets every field (port 110, SSL and leave-on-server off)
 * and enters the Server page. The base class routes Next and Back to Do, which branches on the
 * current tab name. The Server page requires only a non-blank host. The Login page validates
 * through AccountDlg.Check, then creates the account and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Adds a POP3 account to an autoresponder in two steps: the server, then the user it signs
	/// in as. Finish adds the account to the list that Open was given.
	/// </summary>
	public class ImportAccountsWizard : WizardBase
	{
		private TabPage tabPageServer;
		private TabPage tabPageLogin;
		private TextBox textBoxHost;
		private NumericUpDown numericPort;
		private CheckBox checkBoxUseSSL;
		private TextBox textBoxUser;
		private TextBox textBoxPassword;
		private CheckBox checkBoxLeaveMessagesOnServer;

		private Accounts accounts;

		public ImportAccountsWizard()
		{
			InitializeComponent();
			// Comes after InitializeComponent, which adds this wizard's pages to xtraTabControl;
			// Go and Do depend on tabsHelper.
			tabsHelper = new TabsHelper(this, xtraTabControl, panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabPageServer = new System.Windows.Forms.TabPage("Server");
			this.tabPageLogin = new System.Windows.Forms.TabPage("Login");
			AccountDlg.AddServerRows(tabPageServer, out textBoxHost, out numericPort, out checkBoxUseSSL);
			AccountDlg.AddLoginRows(tabPageLogin, out textBoxUser, out textBoxPassword, out checkBoxLeaveMessagesOnServer);
			this.SuspendLayout();
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.Controls.Add(this.tabPageServer);
			this.xtraTabControl.Controls.Add(this.tabPageLogin);
			// 
			// ImportAccountsWizard
			// 
			this.Name = "ImportAccountsWizard";
			this.Text = "Account Wizard";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Accounts accounts)
		{
			this.accounts = accounts;
			// Reset on every Open, so a second Open on the same instance starts empty.
			textBoxHost.Text = textBoxUser.Text = textBoxPassword.Text = "";
			numericPort.Value = 110;
			checkBoxUseSSL.Checked = checkBoxLeaveMessagesOnServer.Checked = false;
			Go("Server");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			if (tabsHelper.curTabName == "Server")
				switch (actionType)
				{
					case ActionType.Open:
						labelStep.Text = "POP3 server";
						labelDescription.Text = "Enter the server that the autoresponder loads its mail from.";
						buttonPrev.Enabled = false;
						buttonNext.Text = NextText;
						textBoxHost.Select();
						break;
					case ActionType.Next:
						// A host of only spaces counts as empty, and the wizard stays on this
						// page.
						if (textBoxHost.Text.Trim().Length == 0)
						{
							Dialogs.Warning("Please enter the POP3 server.");
							return;
						}
						Go("Login");
						break;
				}
			else if (tabsHelper.curTabName == "Login")
				switch (actionType)
				{
					case ActionType.Open:
						labelStep.Text = "Sign in";
						labelDescription.Text = "Enter the user and the password of the mailbox.";
						buttonPrev.Enabled = true;
						buttonNext.Text = FinishText;
						textBoxUser.Select();
						break;
					case ActionType.Next:
						if (!AccountDlg.Check(textBoxHost, textBoxUser))
							return;
						Account account = new Account();
						account.Host = textBoxHost.Text.Trim();
						account.Port = (int)numericPort.Value;
						account.UseSSL = checkBoxUseSSL.Checked;
						account.User = textBoxUser.Text.Trim();
						account.Password = textBoxPassword.Text;
						account.LeaveMessagesOnServer = checkBoxLeaveMessagesOnServer.Checked;
						// User u and Host h give the account the name u@h.
						account.Name = account.User + "@" + account.Host;
						accounts.Add(account);
						// Setting DialogResult closes the modal form, so ShowDialog in Open
						// returns OK.
						DialogResult = DialogResult.OK;
						break;
					case ActionType.Prev:
						Go("Server");
						break;
				}
		}
	}
}
