/*
 * Wizard step control where the user either picks an existing contact list from a drop-down or
 * types a name for a new one. Open fills the drop-down from a Lists collection and tries to
 * preselect a given name. The two radio buttons switch which input is enabled, and ListName reads
 * from whichever one is active. The new-name box rejects quote characters when it validates.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;

using Common;

namespace ContactLists
{
	public class ToBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBoxList;
		private System.Windows.Forms.TextBox textBoxNewList;
		private System.Windows.Forms.RadioButton radioButtonNewList;
		private System.Windows.Forms.RadioButton radioButtonExistList;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public static string WizardStepName = ContactLists.Properties.messages.Select_Contact_List;
		public static string WizardStepDescription = ContactLists.Properties.messages.Select_existing_list_or_enter_name_of_a_new_one;

		public ToBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Checking this radio button raises its CheckedChanged handler, so the control starts
			// with the drop-down enabled and the text box disabled.
			radioButtonExistList.Checked = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToBox));
			this.comboBoxList = new System.Windows.Forms.ComboBox();
			this.textBoxNewList = new System.Windows.Forms.TextBox();
			this.radioButtonNewList = new System.Windows.Forms.RadioButton();
			this.radioButtonExistList = new System.Windows.Forms.RadioButton();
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
			// radioButtonNewList
			// 
			this.radioButtonNewList.AccessibleDescription = null;
			this.radioButtonNewList.AccessibleName = null;
			resources.ApplyResources(this.radioButtonNewList, "radioButtonNewList");
			this.radioButtonNewList.BackgroundImage = null;
			this.radioButtonNewList.Font = null;
			this.radioButtonNewList.Name = "radioButtonNewList";
			this.radioButtonNewList.CheckedChanged += new System.EventHandler(this.radioButtonNewList_CheckedChanged);
			// 
			// radioButtonExistList
			// 
			this.radioButtonExistList.AccessibleDescription = null;
			this.radioButtonExistList.AccessibleName = null;
			resources.ApplyResources(this.radioButtonExistList, "radioButtonExistList");
			this.radioButtonExistList.BackgroundImage = null;
			this.radioButtonExistList.Font = null;
			this.radioButtonExistList.Name = "radioButtonExistList";
			this.radioButtonExistList.CheckedChanged += new System.EventHandler(this.radioButtonExistList_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.comboBoxList);
			this.groupBox1.Controls.Add(this.radioButtonNewList);
			this.groupBox1.Controls.Add(this.radioButtonExistList);
			this.groupBox1.Controls.Add(this.textBoxNewList);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// ToBox
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.groupBox1);
			this.Name = "ToBox";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public bool NewList
		{
			get
			{
				return radioButtonNewList.Checked;
			}
			set
			{
				radioButtonNewList.Checked = value;
			}
		}

		public string ListName
		{
			get
			{
				// With the existing-list option active and nothing selected, this returns an empty
				// string; otherwise it returns the raw text box contents, which may also be empty.
				if ( radioButtonExistList.Checked )
				{
					if ( comboBoxList.SelectedItem != null )
						return comboBoxList.SelectedItem.ToString();
					else
						return "";
				}
				else
				{
					return textBoxNewList.Text;
				}
			}
		}

		public void Open(Lists lists, string selectedList)
		{
			comboBoxList.Items.Clear();
			for(int i = 0; i < lists.Count; ++i )
			{
				// Lists named "Recycle" are left out, so they cannot be picked here.
				if ( lists[i].Name != "Recycle" )
				{
					comboBoxList.Items.Add(lists[i].Name);
				}
			}

			// Any exception from preselecting is swallowed, leaving the drop-down usable without
			// that selection.
			try
			{
				comboBoxList.SelectedItem = selectedList;
			}
			catch (Exception)
			{
			}
		}

		private void radioButtonExistList_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler and the one below each keep exactly one of the two inputs enabled.
			comboBoxList.Enabled = radioButtonExistList.Checked;
			textBoxNewList.Enabled = ! radioButtonExistList.Checked;

		}

		private void radioButtonNewList_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxList.Enabled = ! radioButtonNewList.Checked;
			textBoxNewList.Enabled = radioButtonNewList.Checked;
		}

		private void textBoxNewList_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string UnallowedChars = "\"\'";
			// A name containing a double or single quote triggers a warning, then the box is
			// cleared and reselected; e.Cancel is not set.
			if (textBoxNewList.Text.IndexOfAny((UnallowedChars).ToCharArray()) >= 0 )
			{
				Dialogs.ThreadSafeWarning(this,ContactLists.Properties.messages.List_name_cannot_contain___and___);
				textBoxNewList.Text = "";
				textBoxNewList.Select();
			}
		}

	}
}
