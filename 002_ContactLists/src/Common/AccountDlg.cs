/*
 * Edits one Account in a modal dialog whose rows AddRow places, each below the lowest control
 * already on the parent. Open copies the account into the fields and shows the dialog. OK runs
 * Check and writes the fields back only when it passes, so Cancel leaves the account untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// One POP3 account of an autoresponder: the server it loads mail from, the user it signs in
	/// as, and whether the mail it loads stays on the server. OK writes the fields into the account.
	/// </summary>
	public class AccountDlg : DialogBase
	{
		private TextBox textBoxName;
		private TextBox textBoxHost;
		private NumericUpDown numericPort;
		private CheckBox checkBoxUseSSL;
		private TextBox textBoxUser;
		private TextBox textBoxPassword;
		private CheckBox checkBoxLeaveMessagesOnServer;
		private Button buttonOK;
		private Button buttonCancel;

		private Account account;

		public AccountDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.textBoxName = AddRow<TextBox>(this, "textBoxName", "Account name:");
			AddServerRows(this, out textBoxHost, out numericPort, out checkBoxUseSSL);
			AddLoginRows(this, out textBoxUser, out textBoxPassword, out checkBoxLeaveMessagesOnServer);
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(156, 216);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// AccountDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 250);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "AccountDlg";
			this.Text = "POP3 Account";
			this.ResumeLayout(false);
		}
		#endregion

		#region Layout
		/// <summary>
		/// Puts a control, with its label on the left, one row below the last control of parent.
		/// </summary>
		internal static T AddRow<T>(Control parent, string name, string label) where T : Control, new()
		{
			int top = 12;
			foreach (Control control in parent.Controls)
				top = Math.Max(top, control.Bottom + 6);
			if (label != null)
			{
				Label labelControl = new Label();
				labelControl.Text = label;
				// The label sits 3 below the row's top and is 18 high; at top 12 it ends at 33, so
				// the next row starts at 39 at the least.
				labelControl.Location = new Point(12, top + 3);
				labelControl.Size = new Size(108, 18);
				parent.Controls.Add(labelControl);
			}
			T result = new T();
			result.Name = name;
			result.Location = new Point(label == null ? 12 : 124, top);
			// Both widths end at x 312: 124 plus 188, or 12 plus 300 for a row with no label.
			result.Width = label == null ? 300 : 188;
			parent.Controls.Add(result);
			return result;
		}

		internal static void AddServerRows(Control parent, out TextBox host, out NumericUpDown port, out CheckBox useSSL)
		{
			host = AddRow<TextBox>(parent, "textBoxHost", "POP3 server:");
			port = AddRow<NumericUpDown>(parent, "numericPort", "Port:");
			// Open assigns Port to this control, so an account port outside 1 to 65535 makes that
			// assignment throw.
			port.Minimum = 1;
			port.Maximum = 65535;
			useSSL = AddRow<CheckBox>(parent, "checkBoxUseSSL", null);
			useSSL.Text = "Use SSL";
		}

		internal static void AddLoginRows(Control parent, out TextBox user, out TextBox password, out CheckBox leaveMessagesOnServer)
		{
			user = AddRow<TextBox>(parent, "textBoxUser", "User:");
			password = AddRow<TextBox>(parent, "textBoxPassword", "Password:");
			password.PasswordChar = '*';
			leaveMessagesOnServer = AddRow<CheckBox>(parent, "checkBoxLeaveMessagesOnServer", null);
			leaveMessagesOnServer.Text = "Leave messages on the server";
		}

		/// <summary>
		/// An account needs its server and its user; a warning names the one that is missing.
		/// </summary>
		internal static bool Check(TextBox host, TextBox user)
		{
			// Host is checked first, so when both are empty the server is the one named; text of
			// only spaces counts as empty.
			TextBox empty = host.Text.Trim().Length == 0 ? host : user.Text.Trim().Length == 0 ? user : null;
			if (empty == null)
				return true;
			Dialogs.Warning(empty == host ? "Please enter the POP3 server." : "Please enter the user name.");
			empty.Select();
			return false;
		}
		#endregion

		public DialogResult Open(Account account)
		{
			this.account = account;
			textBoxName.Text = account.Name;
			textBoxHost.Text = account.Host;
			numericPort.Value = account.Port;
			checkBoxUseSSL.Checked = account.UseSSL;
			textBoxUser.Text = account.User;
			textBoxPassword.Text = account.Password;
			checkBoxLeaveMessagesOnServer.Checked = account.LeaveMessagesOnServer;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (!Check(textBoxHost, textBoxUser))
				return;
			// Host and user are stored trimmed; the name and password are kept as typed.
			account.Name = textBoxName.Text;
			account.Host = textBoxHost.Text.Trim();
			account.Port = (int)numericPort.Value;
			account.UseSSL = checkBoxUseSSL.Checked;
			account.User = textBoxUser.Text.Trim();
			account.Password = textBoxPassword.Text;
			account.LeaveMessagesOnServer = checkBoxLeaveMessagesOnServer.Checked;
			DialogResult = DialogResult.OK;
		}
	}
}
