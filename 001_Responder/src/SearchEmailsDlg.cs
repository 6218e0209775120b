/*
 * Asks for a text and a field, then searches every folder of an autoresponder. The hits go into
 * its SearchEmails folder, which opens in m.EmailsDlg with the count in the title.
 */
using System;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Searches all the mail folders of an autoresponder for a text in one field of the mails, and
	/// shows the mails found.
	/// </summary>
	public class SearchEmailsDlg : Common.DialogBase
	{
		private Label labelText;
		private TextBox textBoxText;
		private Label labelField;
		private ComboBox comboBoxField;
		private Button buttonOK;
		private Button buttonCancel;

		public SearchEmailsDlg()
		{
			InitializeComponent();
			// The combo box is a drop-down list with its first entry preselected, so a field is
			// always chosen.
			comboBoxField.Items.AddRange(m.EmailFields);
			comboBoxField.SelectedIndex = 0;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelText = new System.Windows.Forms.Label();
			this.textBoxText = new System.Windows.Forms.TextBox();
			this.labelField = new System.Windows.Forms.Label();
			this.comboBoxField = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelText
			// 
			this.labelText.AutoSize = true;
			this.labelText.Location = new System.Drawing.Point(12, 15);
			this.labelText.Name = "labelText";
			this.labelText.Text = "Find";
			// 
			// textBoxText
			// 
			this.textBoxText.Location = new System.Drawing.Point(60, 12);
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.Size = new System.Drawing.Size(220, 21);
			this.textBoxText.TabIndex = 0;
			// 
			// labelField
			// 
			this.labelField.AutoSize = true;
			this.labelField.Location = new System.Drawing.Point(12, 45);
			this.labelField.Name = "labelField";
			this.labelField.Text = "in";
			// 
			// comboBoxField
			// 
			this.comboBoxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxField.Location = new System.Drawing.Point(60, 42);
			this.comboBoxField.Name = "comboBoxField";
			this.comboBoxField.Size = new System.Drawing.Size(120, 21);
			this.comboBoxField.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(124, 78);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "Search";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(205, 78);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// SearchEmailsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 113);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.textBoxText);
			this.Controls.Add(this.labelField);
			this.Controls.Add(this.comboBoxField);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "SearchEmailsDlg";
			this.Text = "Search emails";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void Open(Autoresponder autoresponder)
		{
			if (ShowDialog() != DialogResult.OK)
				return;
			// The field's displayed name is what Search passes to GetField.
			int count = Search(autoresponder, comboBoxField.Text, textBoxText.Text);
			m.EmailsDlg.Open(autoresponder, autoresponder.SearchEmails, string.Format("Emails with '{0}' in {1}: {2}", textBoxText.Text, comboBoxField.Text, count));
		}

		/// <summary>
		/// Fills the autoresponder's SearchEmails folder with the mails of its folders whose field
		/// holds the text, in any case, and tells how many were found.
		/// </summary>
		public static int Search(Autoresponder autoresponder, string field, string text)
		{
			Emails found = autoresponder.SearchEmails;
			// Cleared before the loop so that hits from an earlier search do not remain.
			found.Clear(DateTime.MaxValue);
			int count = 0;
			foreach (Emails folder in new Emails[] { autoresponder.Inbox, autoresponder.Processed, autoresponder.Outgoing, autoresponder.Sent, autoresponder.Bounce, autoresponder.Loop })
			{
				// Each folder is requeried, so mails stored since it was last read are searched
				// too.
				folder.Requery();
				for (folder.MoveFirst(); !folder.EOF; folder.MoveNext())
				{
					Email email = folder.GetEmail();
					// Mails without a Message are skipped. Case is ignored, so "offer" finds
					// "OFFER", and an empty text matches every mail that has a Message.
					if (email.Message == null || email.GetField(field).IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0)
						continue;
					// Adds a record to the search folder and sets it from the matching mail.
					found.AddNew();
					found.SetEmail(email);
					count++;
				}
			}
			return count;
		}
	}
}
