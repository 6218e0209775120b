/*
 * A user control where the user picks whether a subscription change applies to all lists or to one
 * list. Open fills the drop-down with every list name from ListsManager except "Recycle" and
 * selects the first. The two radio handlers keep the drop-down enabled only while the single-list
 * option is checked. Callers read ScopeType and Scope afterwards to get the choice.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ContactLists.Subscription
{
	/// <summary>
	/// Summary description for SubscriptionScopeBox.
	/// </summary>
	public class SubscriptionScopeBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox comboBoxLists;
		public System.Windows.Forms.RadioButton radioButtonList;
		public System.Windows.Forms.RadioButton radioButtonGlobal;
		private System.Windows.Forms.GroupBox groupBoxScope;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SubscriptionScopeBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubscriptionScopeBox));
			this.groupBoxScope = new System.Windows.Forms.GroupBox();
			this.comboBoxLists = new System.Windows.Forms.ComboBox();
			this.radioButtonList = new System.Windows.Forms.RadioButton();
			this.radioButtonGlobal = new System.Windows.Forms.RadioButton();
			this.groupBoxScope.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxScope
			// 
			resources.ApplyResources(this.groupBoxScope, "groupBoxScope");
			this.groupBoxScope.Controls.Add(this.comboBoxLists);
			this.groupBoxScope.Controls.Add(this.radioButtonList);
			this.groupBoxScope.Controls.Add(this.radioButtonGlobal);
			this.groupBoxScope.Name = "groupBoxScope";
			this.groupBoxScope.TabStop = false;
			// 
			// comboBoxLists
			// 
			resources.ApplyResources(this.comboBoxLists, "comboBoxLists");
			this.comboBoxLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLists.Name = "comboBoxLists";
			// 
			// radioButtonList
			// 
			resources.ApplyResources(this.radioButtonList, "radioButtonList");
			this.radioButtonList.Checked = true;
			this.radioButtonList.Name = "radioButtonList";
			this.radioButtonList.TabStop = true;
			this.radioButtonList.CheckedChanged += new System.EventHandler(this.radioButtonList_CheckedChanged);
			// 
			// radioButtonGlobal
			// 
			resources.ApplyResources(this.radioButtonGlobal, "radioButtonGlobal");
			this.radioButtonGlobal.Name = "radioButtonGlobal";
			this.radioButtonGlobal.CheckedChanged += new System.EventHandler(this.radioButtonGlobal_CheckedChanged);
			// 
			// SubscriptionScopeBox
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBoxScope);
			this.Name = "SubscriptionScopeBox";
			this.groupBoxScope.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The global option maps to AllLists, and any other state maps to List, including the
		/// default where radioButtonList is checked.
		/// </summary>
		public SubscriptionScope ScopeType
		{
			get
			{
				if (radioButtonGlobal.Checked)
					return SubscriptionScope.AllLists;
				
				return SubscriptionScope.List;
			}
		}

		/// <summary>
		/// Gives the selected list name while the single-list option is checked, and otherwise an
		/// empty string; it is read together with ScopeType.
		/// </summary>
		public string Scope
		{
			get
			{
				if (radioButtonList.Checked)
					return comboBoxLists.SelectedItem.ToString();

				return "";
			}
		}

		public void Open()
		{
			// Clearing first lets Open run again without adding the names twice.
			comboBoxLists.Items.Clear();

            for (int i = 0; i < ListsManager.Lists.Count; i++)
                if (ListsManager.Lists[i].Name != "Recycle")
                    comboBoxLists.Items.Add(ListsManager.Lists[i].Name);

			// With no list but "Recycle" the combo box stays empty and nothing is selected.
			if (comboBoxLists.Items.Count > 0)
				comboBoxLists.SelectedIndex = 0;
		}

		private void radioButtonGlobal_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both handlers set the same Enabled flag, so either radio button changing keeps the
			// drop-down in step.
			comboBoxLists.Enabled = !radioButtonGlobal.Checked;
		}

		private void radioButtonList_CheckedChanged(object sender, System.EventArgs e)
		{
			comboBoxLists.Enabled = radioButtonList.Checked;
		}
	}
}
