/*
 * User control where the user picks where contacts go: an existing list from a drop-down, a new
 * list named in a text box, or the Recycle list, with the source list name shown read-only. The
 * radio buttons decide which input is enabled and which of NameExistList, NameNewList and
 * Destination return a value. Open must fill the drop-down before the existing-list choice can
 * yield a name. GetDestination turns the choice into a List, creating and adding a new one when
 * that option is chosen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ContactLists
{
	/// <summary>
	/// FromToBox
	/// </summary>
	public class FromToBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBoxList;
		private System.Windows.Forms.TextBox textBoxNewList;
		public System.Windows.Forms.RadioButton radioButtonMoveToNewList;
		public System.Windows.Forms.RadioButton radioButtonRecycle;
		public System.Windows.Forms.RadioButton radioButtonMove;
		private System.Windows.Forms.TextBox textBoxSourceList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public FromToBox()
		{
			InitializeComponent();
			// Setting Move checked raises its CheckedChanged handler, so the drop-down starts
			// enabled and the new-name box starts disabled.
			radioButtonMove.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromToBox));
			this.comboBoxList = new System.Windows.Forms.ComboBox();
			this.textBoxNewList = new System.Windows.Forms.TextBox();
			this.radioButtonMoveToNewList = new System.Windows.Forms.RadioButton();
			this.radioButtonRecycle = new System.Windows.Forms.RadioButton();
			this.radioButtonMove = new System.Windows.Forms.RadioButton();
			this.textBoxSourceList = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxList
			// 
			this.comboBoxList.AccessibleDescription = null;
			this.comboBoxList.AccessibleName = null;
			resources.ApplyResources(this.comboBoxList, "comboBoxList");
			this.comboBoxList.BackgroundImage = null;
			this.comboBoxList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxList.Font = null;
			this.comboBoxList.Name = "comboBoxList";
			// 
			// textBoxNewList
			// 
			this.textBoxNewList.AccessibleDescription = null;
			this.textBoxNewList.AccessibleName = null;
			resources.ApplyResources(this.textBoxNewList, "textBoxNewList");
			this.textBoxNewList.BackgroundImage = null;
			this.textBoxNewList.Font = null;
			this.textBoxNewList.Name = "textBoxNewList";
			this.textBoxNewList.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxNewList_Validating);
			// 
			// radioButtonMoveToNewList
			// 
			this.radioButtonMoveToNewList.AccessibleDescription = null;
			this.radioButtonMoveToNewList.AccessibleName = null;
			resources.ApplyResources(this.radioButtonMoveToNewList, "radioButtonMoveToNewList");
			this.radioButtonMoveToNewList.BackgroundImage = null;
			this.radioButtonMoveToNewList.Font = null;
			this.radioButtonMoveToNewList.Name = "radioButtonMoveToNewList";
			this.radioButtonMoveToNewList.CheckedChanged += new System.EventHandler(this.radioButtonMoveToNewList_CheckedChanged);
			// 
			// radioButtonRecycle
			// 
			this.radioButtonRecycle.AccessibleDescription = null;
			this.radioButtonRecycle.AccessibleName = null;
			resources.ApplyResources(this.radioButtonRecycle, "radioButtonRecycle");
			this.radioButtonRecycle.BackgroundImage = null;
			this.radioButtonRecycle.Font = null;
			this.radioButtonRecycle.Name = "radioButtonRecycle";
			this.radioButtonRecycle.CheckedChanged += new System.EventHandler(this.radioButtonDelete_CheckedChanged);
			// 
			// radioButtonMove
			// 
			this.radioButtonMove.AccessibleDescription = null;
			this.radioButtonMove.AccessibleName = null;
			resources.ApplyResources(this.radioButtonMove, "radioButtonMove");
			this.radioButtonMove.BackgroundImage = null;
			this.radioButtonMove.Font = null;
			this.radioButtonMove.Name = "radioButtonMove";
			this.radioButtonMove.CheckedChanged += new System.EventHandler(this.radioButtonMove_CheckedChanged);
			// 
			// textBoxSourceList
			// 
			this.textBoxSourceList.AccessibleDescription = null;
			this.textBoxSourceList.AccessibleName = null;
			resources.ApplyResources(this.textBoxSourceList, "textBoxSourceList");
			this.textBoxSourceList.BackgroundImage = null;
			this.textBoxSourceList.Font = null;
			this.textBoxSourceList.Name = "textBoxSourceList";
			this.textBoxSourceList.ReadOnly = true;
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.textBoxNewList);
			this.groupBox1.Controls.Add(this.radioButtonMoveToNewList);
			this.groupBox1.Controls.Add(this.radioButtonRecycle);
			this.groupBox1.Controls.Add(this.comboBoxList);
			this.groupBox1.Controls.Add(this.radioButtonMove);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// FromToBox
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.textBoxSourceList);
			this.Controls.Add(this.label1);
			this.Name = "FromToBox";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region public methods
		/// <summary>
		/// The name of the existing list that was chosen (if any).
		/// </summary>
		public string NameExistList 
		{
			get 
			{ 
				if (radioButtonMove.Checked)
					return (string) comboBoxList.SelectedItem; 
				else
					return "";
			}
		}
		/// <summary>
		/// The name of the new list that was chosen (if any).
		/// </summary>
		public string NameNewList 
		{ 
			get 
			{ 
				if (radioButtonMoveToNewList.Checked)
					return textBoxNewList.Text; 
				else
					return "";
			}
		}
		/// <summary>
		/// The destination of the contacts, after choosing 'Move'
		/// </summary>
		public ToListChoiceEnum Destination 
		{ 
			get 
			{ 
				// Checked in the order Move, then MoveToNewList; anything else, including no
				// button checked, falls back to Recycle.
				if (radioButtonMove.Checked)
					return ToListChoiceEnum.Exist;
				if (radioButtonMoveToNewList.Checked)
					return ToListChoiceEnum.New;
				return ToListChoiceEnum.Recycle;
			}
		}
		/// <summary>
		/// The name of the source list.
		/// </summary>
		public string SourceListName
		{
			get{return textBoxSourceList.Text;}
			set{textBoxSourceList.Text = value;}
		}
		/// <summary>
		/// Open all lists.
		/// </summary>
		public void Open(Lists lists)
		{
			// fill comboBoxFrom
			comboBoxList.Items.Clear();
			comboBoxList.Items.AddRange(lists.GetListNames());
			// Selecting the first name gives NameExistList a value even if the user never opens
			// the drop-down.
			comboBoxList.SelectedIndex = 0;
		}

		/// <summary>
		/// The destination list, created first when it is a new one; null, after telling the user
		/// why, when the new list has no name or the free version has all the lists it may have.
		/// </summary>
		public List GetDestination()
		{
			switch (Destination)
			{
				case ToListChoiceEnum.Exist:
					return ListsManager.Lists[NameExistList];
				case ToListChoiceEnum.New:
					// A blank name is refused with an error dialog and a null result, before the
					// list limit is checked.
					if (NameNewList.Length == 0)
					{
						Common.Dialogs.ThreadSafeError(this, ContactLists.Properties.messages.List_name_is_invalid_);
						return null;
					}
					// Without the right to save, the number of lists is capped at
					// StaticLists.TrialListsCount. For example, with a cap of 3 and 3 lists
					// already present, creation is refused.
					if (!ListsManager.Registration.CanSave && ListsManager.Lists.Count >= StaticLists.TrialListsCount)
					{
						ListsManager.Registration.YouCantCreateList();
						return null;
					}
					// The new list is added to ListsManager.Lists here, before the caller has
					// moved anything into it.
					List list = new List(NameNewList, "");
					ListsManager.Lists.Add(list);
					return list;
			}
			return ListsManager.Lists.Recycle;
		}
		#endregion

		#region event handling
		private void radioButtonMove_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxList.Enabled = radioButtonMove.Checked;
			textBoxNewList.Enabled = !radioButtonMove.Checked;
		}

		private void radioButtonMoveToNewList_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxList.Enabled = !radioButtonMoveToNewList.Checked;
			textBoxNewList.Enabled = radioButtonMoveToNewList.Checked;
			textBoxNewList.Select();
		}

		private void radioButtonDelete_CheckedChanged(object sender, System.EventArgs e)
		{
			// When Recycle is checked, both inputs are disabled, since that destination needs
			// neither a list choice nor a name.
			comboBoxList.Enabled = !radioButtonRecycle.Checked;
			textBoxNewList.Enabled = !radioButtonRecycle.Checked;
		}

		private void textBoxNewList_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string listName = textBoxNewList.Text;
			// A name containing a double or single quote is rejected: the user is warned, the box
			// is cleared and focus is put back in it.
			if (listName.IndexOfAny(new char[]{'"', '\''}) >= 0)
			{
				Common.Dialogs.ThreadSafeWarning(this, ContactLists.Properties.messages.List_name_cannot_contain___and___);
				textBoxNewList.Text = "";
				textBoxNewList.Select();
			}
		}
		#endregion	
	}
}
