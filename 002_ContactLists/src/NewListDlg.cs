using System;
using System.Drawing;
using System.Windows.Forms;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Asks for the name and the description of a new list, or of a list being edited. OK takes
	/// only a name without quotes that no other list has.
	/// </summary>
	public class NewListDlg : Common.DialogBase
	{
		/// <summary>
		/// The names already in use; set before the dialog is shown.
		/// </summary>
		public string[] Lists = new string[0];
		public TextBox ListNameBox;
		public string ListName;
		public string Comments;

		protected string editTitle = "Edit List";
		protected Label labelComments;
		protected TextBox textBoxComments;
		private Label labelName;
		private Button buttonOK;
		private Button buttonCancel;
		/// <summary>
		/// The list being edited, which may keep its own name.
		/// </summary>
		private string editedName;

		public NewListDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.ListNameBox = new TextBox();
			this.labelComments = new Label();
			this.textBoxComments = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new Point(12, 15);
			this.labelName.Size = new Size(80, 20);
			this.labelName.Text = messages.Name;
			// 
			// ListNameBox
			// 
			this.ListNameBox.Location = new Point(95, 12);
			this.ListNameBox.Name = "ListNameBox";
			this.ListNameBox.Size = new Size(260, 20);
			// 
			// labelComments
			// 
			this.labelComments.Location = new Point(12, 43);
			this.labelComments.Size = new Size(80, 20);
			this.labelComments.Text = "Description";
			// 
			// textBoxComments
			// 
			this.textBoxComments.Location = new Point(95, 40);
			this.textBoxComments.Multiline = true;
			this.textBoxComments.Name = "textBoxComments";
			this.textBoxComments.Size = new Size(260, 60);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(199, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(280, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// NewListDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(367, 147);
			this.Controls.AddRange(new Control[] { this.labelName, this.ListNameBox, this.labelComments, this.textBoxComments, this.buttonOK, this.buttonCancel });
			this.Name = "NewListDlg";
			this.Text = "New List";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Shows the list's name and description for editing.
		/// </summary>
		public DialogResult Edit(List list, Form owner)
		{
			Text = editTitle;
			editedName = list.Name;
			ListNameBox.Text = list.Name;
			textBoxComments.Text = list.Comments;
			return ShowDialog(owner);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			string name = ListNameBox.Text.Trim();
			if (name.Length == 0)
			{
				Common.Dialogs.Warning(messages.Please_enter_list_name);
				return;
			}
			if (!List.Validate(name)) return;
			foreach (string used in Lists)
			{
				if (string.Equals(used, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(used, editedName, StringComparison.OrdinalIgnoreCase))
				{
					Common.Dialogs.Warning(messages.This_name_is_used_by_another_list_);
					return;
				}
			}
			ListName = name;
			Comments = textBoxComments.Text;
			DialogResult = DialogResult.OK;
		}
	}
}
