/*
 * A modal dialog that collects a database name and an existing folder. Open fills in the folder
 * and shows the form, and the browse button replaces the folder with one the user picks. OK checks
 * both fields, then puts them in DatabaseName and DatabasePath and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Asks for the name of a new contacts database and the folder of its file; the folder of the
	/// current database is offered.
	/// </summary>
	public class EnterDatabaseNameDlg : Common.DialogBase
	{
		/// <summary>
		/// These are set only when OK passes its checks; after Cancel they keep their earlier
		/// values, which are null on a new dialog.
		/// </summary>
		public string DatabaseName;
		public string DatabasePath;

		private Label labelName;
		private TextBox textBoxName;
		private Label labelPath;
		private TextBox textBoxPath;
		private Button buttonBrowse;
		private Button buttonOK;
		private Button buttonCancel;

		public EnterDatabaseNameDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.labelPath = new Label();
			this.textBoxPath = new TextBox();
			this.buttonBrowse = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new Point(12, 15);
			this.labelName.Size = new Size(60, 20);
			this.labelName.Text = messages.Name;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new Point(75, 12);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(280, 20);
			// 
			// labelPath
			// 
			this.labelPath.Location = new Point(12, 43);
			this.labelPath.Size = new Size(60, 20);
			this.labelPath.Text = "Folder";
			// 
			// textBoxPath
			// 
			this.textBoxPath.Location = new Point(75, 40);
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.Size = new Size(245, 20);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new Point(325, 39);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new Size(30, 22);
			this.buttonBrowse.Text = "...";
			this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(199, 74);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(280, 74);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// EnterDatabaseNameDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(367, 109);
			this.Controls.AddRange(new Control[] { this.labelName, this.textBoxName, this.labelPath, this.textBoxPath, this.buttonBrowse, this.buttonOK, this.buttonCancel });
			this.Name = "EnterDatabaseNameDlg";
			this.Text = "New Contacts Database";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public DialogResult Open()
		{
			// Only an empty box is filled, so a path typed or browsed earlier is kept when the
			// dialog opens again; each link of the chain is checked for null first.
			if (textBoxPath.Text.Length == 0 && StaticLists.Lists != null && StaticLists.Lists.ContactsDatabases != null && StaticLists.Lists.ContactsDatabases.Current != null)
				textBoxPath.Text = StaticLists.Lists.ContactsDatabases.Current.Path;
			return ShowDialog();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.SelectedPath = textBoxPath.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK) textBoxPath.Text = dialog.SelectedPath;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string name = textBoxName.Text.Trim();
			string path = textBoxPath.Text.Trim();
			// Both values are trimmed first, so input made only of spaces counts as empty and the
			// dialog stays open.
			if (name.Length == 0 || path.Length == 0)
			{
				Common.Dialogs.Warning(messages.Database_name_and_path_can_t_be_empty_);
				return;
			}
			if (!Directory.Exists(path))
			{
				Common.Dialogs.Warning(messages.Wrong_folder);
				return;
			}
			DatabaseName = name;
			DatabasePath = path;
			// Setting DialogResult closes the modal form and makes ShowDialog in Open return OK.
			DialogResult = DialogResult.OK;
		}
	}
}
