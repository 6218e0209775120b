/*
 * User control offering three destinations, like FromToBox: an existing list, a new named list or
 * Recycle, but without a source-list field or list creation. Open fills the drop-down from a Lists
 * collection, and the caller reads the choice through NameExistList, NameNewList and Destination.
 * The radio handlers enable or disable the drop-down and the name box to match the checked button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ContactLists
{
	/// <summary>
	/// MoveToBox
	/// </summary>
	public class MoveToBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBoxNewList;
		public System.Windows.Forms.RadioButton radioButtonMoveToNewList;
		public System.Windows.Forms.RadioButton radioButtonRecycle;
		private System.Windows.Forms.ComboBox comboBoxList;
		public System.Windows.Forms.RadioButton radioButtonMove;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public MoveToBox()
		{
			// No radio button is checked in code here, unlike in FromToBox; if none is checked,
			// Destination reports Recycle and both name properties return an empty string.
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveToBox));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxNewList = new System.Windows.Forms.TextBox();
			this.radioButtonMoveToNewList = new System.Windows.Forms.RadioButton();
			this.radioButtonRecycle = new System.Windows.Forms.RadioButton();
			this.comboBoxList = new System.Windows.Forms.ComboBox();
			this.radioButtonMove = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			// MoveToBox
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox1);
			this.Font = null;
			this.Name = "MoveToBox";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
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
				// Returns null rather than an empty string when Move is checked but nothing is
				// selected, as happens after Open on a collection holding only Recycle.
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
				if (radioButtonMove.Checked)
					return ToListChoiceEnum.Exist;
				if (radioButtonMoveToNewList.Checked)
					return ToListChoiceEnum.New;
				return ToListChoiceEnum.Recycle;
			}
		}
		/// <summary>
		/// Open all lists.
		/// </summary>
		public void Open(Lists lists)
		{
			// fill comboBoxFrom
			comboBoxList.Items.Clear();
			for (int i = 0; i < lists.Count; i++)
			{
				// Recycle is skipped by its name, so it cannot be picked as an existing
				// destination; the Recycle radio button covers that choice.
				if (lists[i].Name != "Recycle")
				{
					comboBoxList.Items.Add(lists[i].Name);
				}
			}
			// With no list but Recycle the combo box stays empty and nothing is selected.
			if (comboBoxList.Items.Count > 0)
				comboBoxList.SelectedIndex = 0;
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
			// Select puts focus in the name box so the user can type a name straight away.
			textBoxNewList.Select();
		}

		private void radioButtonDelete_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxList.Enabled = !radioButtonRecycle.Checked;
			textBoxNewList.Enabled = !radioButtonRecycle.Checked;
		}

		private void textBoxNewList_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string listName = textBoxNewList.Text;
			// This is the same quote check as in FromToBox: a name with a double or single quote
			// brings a warning, clears the box and puts focus back in it.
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
