/*
 * User control for choosing the target table of a database export, either from a list of existing
 * tables or by typing a new name. The caller fills the list with Open and reads the choice back
 * through TableName. The radio buttons decide which of the two inputs is active.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;	
using DevExpress.XtraEditors;


namespace ContactLists.Export.Db
{
	public class SelectTableBox:System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.RadioButton radioButtonExistTable;
		public System.Windows.Forms.RadioButton radioButtonNewTable;
		public System.Windows.Forms.ComboBox comboBoxExistTable;
		public System.Windows.Forms.TextBox textBoxNewTable;
		private System.ComponentModel.Container components = null;

		public SelectTableBox()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTableBox));
			this.radioButtonExistTable = new System.Windows.Forms.RadioButton();
			this.radioButtonNewTable = new System.Windows.Forms.RadioButton();
			this.comboBoxExistTable = new System.Windows.Forms.ComboBox();
			this.textBoxNewTable = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// radioButtonExistTable
			// 
			this.radioButtonExistTable.AccessibleDescription = null;
			this.radioButtonExistTable.AccessibleName = null;
			resources.ApplyResources(this.radioButtonExistTable, "radioButtonExistTable");
			this.radioButtonExistTable.BackgroundImage = null;
			this.radioButtonExistTable.Checked = true;
			this.radioButtonExistTable.Font = null;
			this.radioButtonExistTable.Name = "radioButtonExistTable";
			this.radioButtonExistTable.TabStop = true;
			this.radioButtonExistTable.CheckedChanged += new System.EventHandler(this.radioButtonExistTable_CheckedChanged);
			// 
			// radioButtonNewTable
			// 
			this.radioButtonNewTable.AccessibleDescription = null;
			this.radioButtonNewTable.AccessibleName = null;
			resources.ApplyResources(this.radioButtonNewTable, "radioButtonNewTable");
			this.radioButtonNewTable.BackgroundImage = null;
			this.radioButtonNewTable.Font = null;
			this.radioButtonNewTable.Name = "radioButtonNewTable";
			// 
			// comboBoxExistTable
			// 
			this.comboBoxExistTable.AccessibleDescription = null;
			this.comboBoxExistTable.AccessibleName = null;
			resources.ApplyResources(this.comboBoxExistTable, "comboBoxExistTable");
			this.comboBoxExistTable.BackgroundImage = null;
			this.comboBoxExistTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxExistTable.Font = null;
			this.comboBoxExistTable.Name = "comboBoxExistTable";
			// 
			// textBoxNewTable
			// 
			this.textBoxNewTable.AccessibleDescription = null;
			this.textBoxNewTable.AccessibleName = null;
			resources.ApplyResources(this.textBoxNewTable, "textBoxNewTable");
			this.textBoxNewTable.BackgroundImage = null;
			this.textBoxNewTable.Font = null;
			this.textBoxNewTable.Name = "textBoxNewTable";
			this.textBoxNewTable.ReadOnly = true;
			// 
			// SelectTableBox
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.textBoxNewTable);
			this.Controls.Add(this.comboBoxExistTable);
			this.Controls.Add(this.radioButtonNewTable);
			this.Controls.Add(this.radioButtonExistTable);
			this.Name = "SelectTableBox";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// Returns the selected combo item while the existing-table option is checked, which is
		/// null when the list is empty. Otherwise it returns the typed text.
		/// </summary>
		public string TableName
		{
			get
			{
				if (radioButtonExistTable.Checked)
					return (string)comboBoxExistTable.SelectedItem;
				return textBoxNewTable.Text;
			}
		}
		/// <summary>
		/// Replaces the list contents and preselects the first table when there is one.
		/// </summary>
		public void Open(string[] tables)
		{
			comboBoxExistTable.Items.Clear();
			for(int i=0;i<tables.Length;i++)
				comboBoxExistTable.Items.Add(tables[i]);
			if (comboBoxExistTable.Items.Count > 0)
				comboBoxExistTable.SelectedIndex=0;
		}

		/// <summary>
		/// Only this button's event is wired. The two radios share a container, so checking the
		/// new-table option unchecks this one and still raises this handler.
		/// </summary>
		private void radioButtonExistTable_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonExistTable.Checked)
			{
				comboBoxExistTable.Enabled=true;
				textBoxNewTable.ReadOnly=true;
			}
			else
			{
				comboBoxExistTable.Enabled=false;
				textBoxNewTable.ReadOnly=false;
			}
		}
	}
}
