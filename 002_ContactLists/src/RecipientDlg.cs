/*
 * Edits a Recipient through a subscription box and one text box for each entry of fieldNames,
 * built in code. Edit copies the recipient's fields into the boxes. OK checks the address and
 * writes every box back, so the recipient changes only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Enters a new contact or changes one. OK takes only a valid e-mail address.
	/// </summary>
	public class RecipientDlg : Common.DialogBase
	{
		public Recipient recipient;

		/// <summary>
		/// The columns of Addresses the dialog edits, in the order shown.
		/// </summary>
		private static readonly string[] fieldNames = { "Email", "Name", "Title", "FirstName", "MiddleName", "LastName",
			"Company", "JobTitle", "Department", "Office", "Address", "City", "State", "Zip", "Country", "Phone", "Fax",
			"Mobile", "Industry", "URL", "Comments" };
		/// <summary>
		/// One box per field, at the same index as fieldNames; index 0 must stay Email, since the
		/// OK handler reads the address from it.
		/// </summary>
		private TextBox[] textBoxes = new TextBox[fieldNames.Length];
		private CheckBox checkBoxSubscribed;
		private Button buttonOK;
		private Button buttonCancel;

		public RecipientDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Even indexes fill the left column and odd ones the right, one row per pair. LastName
		/// (index 5) sits at 282, 64, and Comments (index 20) is alone in the last row, where the
		/// subscription box takes the right slot at y 272.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// Two columns of captioned boxes; a caption is the field's text in messages where it has one.
			for (int i = 0; i < fieldNames.Length; i++)
			{
				int x = 12 + (i % 2) * 270, y = 12 + (i / 2) * 26;
				string caption = new Common.ColumnViewInfo(fieldNames[i], true).Caption;
				Label label = new Label();
				label.Location = new Point(x, y + 3);
				label.Size = new Size(80, 20);
				label.Text = messages.ResourceManager.GetString(caption) ?? caption;
				textBoxes[i] = new TextBox();
				textBoxes[i].Location = new Point(x + 85, y);
				textBoxes[i].Name = "textBox" + fieldNames[i];
				textBoxes[i].Size = new Size(170, 20);
				this.Controls.Add(label);
				this.Controls.Add(textBoxes[i]);
			}
			this.checkBoxSubscribed = new CheckBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			// 
			// checkBoxSubscribed
			// 
			this.checkBoxSubscribed.Location = new Point(367, 272);
			this.checkBoxSubscribed.Name = "checkBoxSubscribed";
			this.checkBoxSubscribed.Size = new Size(170, 20);
			this.checkBoxSubscribed.Text = messages.Subscription;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(381, 308);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(462, 308);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// RecipientDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(549, 343);
			this.Controls.AddRange(new Control[] { this.checkBoxSubscribed, this.buttonOK, this.buttonCancel });
			this.Name = "RecipientDlg";
			this.Text = "Contact";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public DialogResult New()
		{
			Text = "New Contact";
			// Edits a blank Recipient; the caller reads the recipient field after OK.
			return Edit(new Recipient());
		}

		/// <summary>
		/// On OK the recipient holds what was entered.
		/// </summary>
		public DialogResult Edit(Recipient recipient)
		{
			this.recipient = recipient;
			for (int i = 0; i < fieldNames.Length; i++)
			{
				// Convert.ToString gives an empty string for a null value.
				textBoxes[i].Text = Convert.ToString(recipient.Fields[fieldNames[i]].Value);
			}
			checkBoxSubscribed.Checked = recipient.SubscriptionStatus;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string email = textBoxes[0].Text.Trim();
			if (email.Length == 0)
			{
				Common.Dialogs.Warning(messages.Email_must_have_at_least_one_letter);
				return;
			}
			if (!Common.EmailTools.ValidateEmail(email, out email))
			{
				Common.Dialogs.Warning(messages.The_e_mail_address_contains_an_invalid_syntax);
				return;
			}
			// The address as ValidateEmail returns it replaces what was typed, before it is
			// stored.
			textBoxes[0].Text = email;
			for (int i = 0; i < fieldNames.Length; i++)
			{
				// Every field is trimmed as it is stored.
				recipient.Fields[fieldNames[i]].Value = textBoxes[i].Text.Trim();
			}
			recipient.SubscriptionStatus = checkBoxSubscribed.Checked;
			DialogResult = DialogResult.OK;
		}
	}
}
