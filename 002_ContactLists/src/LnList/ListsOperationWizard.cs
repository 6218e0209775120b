using System;
using System.Drawing;
using System.Windows.Forms;
using ContactLists;
using ContactLists.Properties;

namespace LnList
{
	/// <summary>
	/// Makes a new list from two lists: the contacts of both (Union; an address of the second that
	/// the first has is not taken again), of the first whose address the second has (Intersection),
	/// or of the first whose address the second has not (Substract).
	/// </summary>
	public class ListsOperationWizard : Common.DialogBase
	{
		public enum OperationKind { Intersection, Substract, Union }

		private OperationKind kind;
		private Label labelStep;
		private ComboBox comboBoxFirst;
		private ComboBox comboBoxSecond;
		private TextBox textBoxName;
		private Button buttonOK;
		private Button buttonCancel;

		public ListsOperationWizard()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelStep = new Label();
			this.comboBoxFirst = new ComboBox();
			this.comboBoxSecond = new ComboBox();
			this.textBoxName = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// labelStep
			// 
			this.labelStep.Location = new Point(12, 9);
			this.labelStep.Size = new Size(343, 30);
			this.labelStep.Text = messages.Select_first_and_second_source_lists_and_specify_name_of_new_list;
			// 
			// comboBoxFirst, comboBoxSecond, textBoxName
			// 
			this.comboBoxFirst.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFirst.Location = new Point(12, 42);
			this.comboBoxFirst.Name = "comboBoxFirst";
			this.comboBoxFirst.Size = new Size(343, 21);
			this.comboBoxSecond.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSecond.Location = new Point(12, 70);
			this.comboBoxSecond.Name = "comboBoxSecond";
			this.comboBoxSecond.Size = new Size(343, 21);
			this.textBoxName.Location = new Point(12, 98);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(343, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(199, 130);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(280, 130);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// ListsOperationWizard
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(367, 165);
			this.Controls.AddRange(new Control[] { this.labelStep, this.comboBoxFirst, this.comboBoxSecond, this.textBoxName, this.buttonOK, this.buttonCancel });
			this.Name = "ListsOperationWizard";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public DialogResult Open(string[] listNames, string selectedListName, OperationKind kind)
		{
			this.kind = kind;
			Text = kind == OperationKind.Union ? messages.Merge_Lists_Wizard : kind == OperationKind.Intersection
				? messages.Find_Addresses_Containing_in_Both_Lists_Wizard : messages.Remove_Addresses_Containing_in_Second_List_Wizard;
			comboBoxFirst.Items.AddRange(listNames);
			comboBoxSecond.Items.AddRange(listNames);
			comboBoxFirst.SelectedItem = selectedListName;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			Lists lists = ListsManager.Lists;
			string name = textBoxName.Text.Trim();
			if (comboBoxFirst.SelectedItem == null || comboBoxSecond.SelectedItem == null || name.Length == 0)
			{
				Common.Dialogs.Warning(messages.Select_first_and_second_source_lists_and_specify_name_of_new_list);
				return;
			}
			if (!List.Validate(name)) return;
			if (lists[name] != null)
			{
				Common.Dialogs.Warning(messages.This_name_is_used_by_another_list_);
				return;
			}
			// The new list counts against the free version's limit as in ListsManager.NewList.
			if (!ListsManager.Registration.CanSave && lists.Count >= StaticLists.TrialListsCount)
			{
				ListsManager.Registration.YouCantCreateList();
				return;
			}
			string first = (string) comboBoxFirst.SelectedItem, second = (string) comboBoxSecond.SelectedItem;
			List result = new List(name, "");
			lists.Add(result);

			string columns = "";
			for (int i = 0; i < List.RecipientFields.Count; i++)
			{
				string column = List.RecipientFields[i].Name;
				if (column != "ID" && column != "ListName") columns += ", " + column;
			}
			string copy = "INSERT INTO Addresses (ListName" + columns + ") SELECT ?" + columns + " FROM Addresses WHERE ListName = ?";
			string inList = " AND Email IN (SELECT Email FROM Addresses WHERE ListName = ?)";
			string notInList = " AND Email NOT IN (SELECT Email FROM Addresses WHERE ListName = ?)";
			if (kind == OperationKind.Union)
			{
				Lists.Run(copy, name, first);
				Lists.Run(copy + notInList, name, second, name);
			}
			else
			{
				Lists.Run(copy + (kind == OperationKind.Intersection ? inList : notInList), name, first, second);
			}
			result.cleanCount = false;
			result.GetCleanCount();
			StaticLists.ListManager.SelectedList = result;
			DialogResult = DialogResult.OK;
		}
	}
}
