/*
 * Open refills the sorted list from the messages of m.Autoresponders and m.FollowupAutoresponders
 * and shows it modally. OK parses the chosen line back into a name and an address with
 * EmailTools.GetEmailAndName.
 */
using System;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// Lists the sender addresses (From name and e-mail) that the messages of every autoresponder use, so a new
	/// message can take one of them. After OK, FromName and FromEmail hold the one picked.
	/// </summary>
	public class FromsDlg : DialogBase
	{
		public string FromName;
		public string FromEmail;

		private ListBox listBox;
		private Button buttonOK;
		private Button buttonCancel;

		public FromsDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBox = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox
			// 
			this.listBox.Location = new System.Drawing.Point(12, 12);
			this.listBox.Name = "listBox";
			this.listBox.Size = new System.Drawing.Size(336, 160);
			this.listBox.Sorted = true;
			this.listBox.DoubleClick += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(192, 184);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(273, 184);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// FromsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(360, 219);
			this.Controls.Add(this.listBox);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "FromsDlg";
			this.Text = "Sender addresses";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open()
		{
			listBox.Items.Clear();
			AddFroms(m.Autoresponders);
			AddFroms(m.FollowupAutoresponders);
			return ShowDialog();
		}

		private void AddFroms(Autoresponders autoresponders)
		{
			foreach (Autoresponder autoresponder in autoresponders)
			{
				foreach (AutoresponderMessage message in autoresponder.Messages)
				{
					// Messages with no address are skipped. Without a name the bare address is
					// listed; with one, the line reads "Name" <address>.
					if (message.FromEmail.Length == 0) continue;
					string from = message.FromName.Length == 0 ? message.FromEmail : string.Format("\"{0}\" <{1}>", message.FromName, message.FromEmail);
					// Identical lines are listed once, so a sender shared by several messages
					// appears only once.
					if (!listBox.Items.Contains(from)) listBox.Items.Add(from);
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// With nothing selected, OK or a double-click does nothing and the dialog stays open,
			// because buttonOK sets no DialogResult of its own.
			if (listBox.SelectedItem == null) return;
			EmailTools.Recipient from = EmailTools.GetEmailAndName((string)listBox.SelectedItem);
			FromEmail = from.Email;
			FromName = from.Name;
			DialogResult = DialogResult.OK;
		}
	}
}
