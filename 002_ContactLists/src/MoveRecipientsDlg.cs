/*
 * Shows a MoveToBox over the parent Lists of the given list. On OK, each given contact is moved to
 * the chosen destination with List.Move. Open must run first, since it stores the contacts and the
 * list that the OK handler uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Moves contacts of a list to another list, to a new one or to Recycle, as chosen in a MoveToBox.
	/// </summary>
	public class MoveRecipientsDlg : Common.DialogBase
	{
		private MoveToBox moveToBox;
		private Button buttonOK;
		private Button buttonCancel;
		private Recipient[] recipients;
		private List list;

		public MoveRecipientsDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.moveToBox = new MoveToBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// moveToBox
			// 
			this.moveToBox.Location = new Point(0, 0);
			this.moveToBox.Name = "moveToBox";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(236, 118);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(317, 118);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// MoveRecipientsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(400, 151);
			this.Controls.AddRange(new Control[] { this.moveToBox, this.buttonOK, this.buttonCancel });
			this.Name = "MoveRecipientsDlg";
			this.Text = "Move Contacts";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Recipient[] recipients, List list)
		{
			this.recipients = recipients;
			this.list = list;
			moveToBox.Open(list.Parent);
			// The dialog always starts in move mode.
			moveToBox.radioButtonMove.Checked = true;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			Lists lists = list.Parent;
			// Recycle is the destination unless an existing or a new list was picked.
			List destination = lists.Recycle;
			if (moveToBox.Destination == ToListChoiceEnum.Exist)
			{
				destination = lists[moveToBox.NameExistList];
			}
			else if (moveToBox.Destination == ToListChoiceEnum.New)
			{
				string name = moveToBox.NameNewList.Trim();
				if (name.Length == 0)
				{
					Common.Dialogs.Warning(messages.Please_enter_list_name);
					return;
				}
				// Validate shows its own message.
				if (!List.Validate(name)) return;
				if (lists[name] != null)
				{
					Common.Dialogs.Warning(messages.This_name_is_used_by_another_list_);
					return;
				}
				// A new list here counts against the free version's limit as in ListsManager.NewList.
				if (!ListsManager.Registration.CanSave && lists.Count >= StaticLists.TrialListsCount)
				{
					ListsManager.Registration.YouCantCreateList();
					return;
				}
				destination = new List(name, "");
				// The new list joins the collection before any contact moves into it.
				lists.Add(destination);
			}
			foreach (Recipient recipient in recipients)
			{
				// Null entries in the array are skipped.
				if (recipient != null) list.Move(recipient, destination);
			}
			// Setting DialogResult closes the dialog; each failed check above returns first and
			// leaves it open.
			DialogResult = DialogResult.OK;
		}
	}
}
