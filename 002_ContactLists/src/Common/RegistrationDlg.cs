/*
 * Dialog that fills in the stored product key, puts the product name in its title, and on Register
 * passes the trimmed key to Registration.Register. Success thanks the user and closes with OK,
 * while failure shows an error and keeps the dialog open for another try. Open must run before
 * Register is clicked, since Open sets registration.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Takes a product key and hands it to the registration, which asks the licence server.
	/// </summary>
	public class RegistrationDlg : DialogBase
	{
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBoxKey;
		public System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Button buttonCancel;

		Registration registration;

		public RegistrationDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Text = "Product key:";
			// 
			// textBoxKey
			// 
			this.textBoxKey.Location = new System.Drawing.Point(90, 12);
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.Size = new System.Drawing.Size(250, 20);
			this.textBoxKey.TabIndex = 0;
			// 
			// buttonRegister
			// 
			this.buttonRegister.Location = new System.Drawing.Point(184, 45);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.TabIndex = 1;
			this.buttonRegister.Text = "Register";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(265, 45);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// RegistrationDlg
			// 
			this.AcceptButton = this.buttonRegister;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(352, 80);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxKey);
			this.Controls.Add(this.buttonRegister);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registration";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public DialogResult Open(Registration registration)
		{
			this.registration = registration;
			textBoxKey.Text = registration.ProductKey;
			Text = "Registration - " + registration.ProductName;
			return ShowDialog();
		}

		private void buttonRegister_Click(object sender, EventArgs e)
		{
			if (registration.Register(textBoxKey.Text.Trim()))
			{
				Dialogs.Information("Thank you for registering.");
				DialogResult = DialogResult.OK;
			}
			else
			{
				Dialogs.Error("The licence server did not accept this product key.");
			}
		}
	}
}
