/*
 * Runs a one-page wizard that builds a new list from two existing ones. It does this with one SQL
 * copy over the Addresses table, or two for Union. Open fills both drop-downs and sets the kind.
 * The first Next checks the name, creates the list and copies the rows. The done flag then turns
 * the second Next into Finish.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using ContactLists;
using ContactLists.Properties;

namespace LnList
{
	/// <summary>
	/// Makes a new list from two lists: the addresses of both (Union, those of the second list
	/// that the first has are not taken twice), those of the first that the second has too
	/// (Intersection), or those of the first that the second has not (Substract). The contacts
	/// are copied; the two lists stay as they are.
	/// </summary>
	public class ListsOperationWizard : Common.WizardBase
	{
		public enum OperationKind { Intersection, Substract, Union }

		/// <summary>
		/// Set in Open; picks which filter is appended to the copy.
		/// </summary>
		private OperationKind kind;
		/// <summary>
		/// Set once the new list is built; the next Next then closes with OK.
		/// </summary>
		private bool done;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private Label label1;
		private Label label2;
		private Label label3;
		private ComboBox comboBoxFirst;
		private ComboBox comboBoxSecond;
		private TextBox textBoxNewList;

		public ListsOperationWizard()
		{
			InitializeComponent();
			tabsHelper = new Common.TabsHelper(this, this.xtraTabControl, this.panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxFirst = new System.Windows.Forms.ComboBox();
			this.comboBoxSecond = new System.Windows.Forms.ComboBox();
			this.textBoxNewList = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.Text = "First list:";
			// 
			// comboBoxFirst
			// 
			this.comboBoxFirst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFirst.Location = new System.Drawing.Point(140, 12);
			this.comboBoxFirst.Name = "comboBoxFirst";
			this.comboBoxFirst.Size = new System.Drawing.Size(250, 21);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.Text = "Second list:";
			// 
			// comboBoxSecond
			// 
			this.comboBoxSecond.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSecond.Location = new System.Drawing.Point(140, 42);
			this.comboBoxSecond.Name = "comboBoxSecond";
			this.comboBoxSecond.Size = new System.Drawing.Size(250, 21);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 75);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.Text = "New list:";
			// 
			// textBoxNewList
			// 
			this.textBoxNewList.Location = new System.Drawing.Point(140, 72);
			this.textBoxNewList.Name = "textBoxNewList";
			this.textBoxNewList.Size = new System.Drawing.Size(250, 20);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.label1);
			this.xtraTabPage1.Controls.Add(this.comboBoxFirst);
			this.xtraTabPage1.Controls.Add(this.label2);
			this.xtraTabPage1.Controls.Add(this.comboBoxSecond);
			this.xtraTabPage1.Controls.Add(this.label3);
			this.xtraTabPage1.Controls.Add(this.textBoxNewList);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Text = "Lists";
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });
			// 
			// ListsOperationWizard
			// 
			this.Name = "ListsOperationWizard";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(string[] listNames, string selectedListName, OperationKind kind)
		{
			this.kind = kind;
			comboBoxFirst.Items.AddRange(listNames);
			comboBoxSecond.Items.AddRange(listNames);
			comboBoxFirst.SelectedItem = selectedListName;
			// The second box defaults to another list: with A, B, C and A selected it shows B, and
			// with C selected it shows A. With a single list, both boxes show it.
			comboBoxSecond.SelectedIndex = comboBoxFirst.SelectedIndex == 0 && listNames.Length > 1 ? 1 : 0;
			if (kind == OperationKind.Union) Text = messages.Merge_Lists_Wizard;
			else if (kind == OperationKind.Intersection) Text = messages.Find_Addresses_Containing_in_Both_Lists_Wizard;
			else Text = messages.Remove_Addresses_Containing_in_Second_List_Wizard;
			Go("Lists");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.Open:
					labelStep.Text = Text;
					labelDescription.Text = messages.Select_first_and_second_source_lists_and_specify_name_of_new_list;
					buttonPrev.Enabled = false;
					break;
				case ActionType.Next:
					if (done)
					{
						DialogResult = DialogResult.OK;
						Close();
						return;
					}
					string name = textBoxNewList.Text.Trim();
					if (name.Length == 0 || comboBoxFirst.SelectedItem == null || comboBoxSecond.SelectedItem == null)
					{
						Common.Dialogs.Warning(messages.Select_first_and_second_source_lists_and_specify_name_of_new_list);
						return;
					}
					// List.Validate shows its own message, so this only returns.
					if (!ContactLists.List.Validate(name)) return;
					if (ListsManager.Lists[name] != null)
					{
						Common.Dialogs.Warning(messages.This_name_is_used_by_another_list_);
						return;
					}
					// A new list counts against the list limit when registration can't save.
					if (!ListsManager.Registration.CanSave && ListsManager.Lists.Count >= StaticLists.TrialListsCount)
					{
						ListsManager.Registration.YouCantCreateList();
						return;
					}
					ContactLists.List result = new ContactLists.List(name, "");
					// The new list joins the collection before any rows are copied into it.
					ListsManager.Lists.Add(result);

					string first = comboBoxFirst.SelectedItem.ToString(), second = comboBoxSecond.SelectedItem.ToString();
					string columns = "";
					// Builds ", [Col]" for every recipient field except ID and ListName. The copy
					// keeps all the other data, leaves ID out of the insert, and takes its list
					// name from the first parameter.
					for (int i = 0; i < ContactLists.List.RecipientFields.Count; i++)
					{
						string column = ContactLists.List.RecipientFields[i].Name;
						if (column != "ID" && column != "ListName") columns += ", [" + column + "]";
					}
					// Parameters bind in order: the new list's name, then the source list, then
					// the list in the subquery.
					string copy = "INSERT INTO Addresses (ListName" + columns + ") SELECT ?" + columns + " FROM Addresses WHERE ListName = ?";
					string inOther = " AND Email IN (SELECT Email FROM Addresses WHERE ListName = ?)";
					string notInOther = " AND Email NOT IN (SELECT Email FROM Addresses WHERE ListName = ?)";
					// With first {a, b} and second {b, c}, Intersection copies b and Substract
					// copies a. Union copies a and b, then c, for a count of 3. The two
					// statements' results are added. Duplicate addresses within one source list
					// are copied as they are.
					if (kind == OperationKind.Intersection) result.Count = DBTools.Execute(Lists.cn, copy + inOther, name, first, second);
					else if (kind == OperationKind.Substract) result.Count = DBTools.Execute(Lists.cn, copy + notInOther, name, first, second);
					else result.Count = DBTools.Execute(Lists.cn, copy, name, first) + DBTools.Execute(Lists.cn, copy + notInOther, name, second, first);
					result.needRefresh = true;
					// Makes the new list the selected one.
					StaticLists.ListManager.SelectedList = result;

					labelDescription.Text = string.Format("{0} {1}", result.Count, messages.email_addresses_have_been_processed);
					buttonNext.Text = FinishText;
					// Locks the inputs so the result can't be built twice.
					xtraTabPage1.Enabled = false;
					done = true;
					break;
			}
		}
	}
}
