/*
 * Shows each Database of a Databases set as a row of name and kind. Open rebuilds the list from
 * the set after every Add or Remove, and both changes are saved with Serialize before the list is
 * redrawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The outside databases in a list to pick one from; Add registers one more (DatabaseWizard) and Remove
	/// drops the selected one, and either saves the set.
	/// </summary>
	public class DatabasesBox : UserControl
	{
		public static string WizardStepName = "Select database";
		public static string WizardStepDescription = "Select the database, or add it to the list.";

		public ListView listView;
		private ColumnHeader columnName;
		private ColumnHeader columnKind;
		private Button buttonAdd;
		private Button buttonRemove;
		private Databases databases;

		public DatabasesBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnKind = new System.Windows.Forms.ColumnHeader();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName, this.columnKind });
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(380, 200);
			this.listView.View = System.Windows.Forms.View.Details;
			this.columnName.Text = "Database";
			this.columnName.Width = 200;
			this.columnKind.Text = "Kind";
			this.columnKind.Width = 150;
			// 
			// buttonAdd
			// 
			this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonAdd.Location = new System.Drawing.Point(388, 0);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(80, 23);
			this.buttonAdd.Text = "Add...";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonRemove.Location = new System.Drawing.Point(388, 29);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(80, 23);
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// DatabasesBox
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonRemove);
			this.Name = "DatabasesBox";
			this.Size = new System.Drawing.Size(468, 200);
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Databases databases)
		{
			this.databases = databases;
			listView.Items.Clear();
			foreach (Database database in databases)
			{
				// Any provider other than Access is shown as ODBC.
				listView.Items.Add(new ListViewItem(new string[] { database.DatabaseName, database.DataProvider == DataConversion.DataSourceFormat.Access ? "Access" : "ODBC" }));
			}
			if (listView.Items.Count > 0)
				listView.Items[listView.Items.Count - 1].Selected = true;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			using (DatabaseWizard wizard = new DatabaseWizard())
			{
				Database database = wizard.Open(databases);
				if (database == null)
					return;
				databases.Add(database);
				databases.Serialize();
				Open(databases);
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 0)
				return;
			// The row's first column holds the database name, which is the key into databases.
			Database database = databases[listView.SelectedItems[0].Text];
			// The removed database's cn is passed to Tools.Close before it leaves the set.
			Tools.Close(database.cn);
			databases.Remove(database);
			databases.Serialize();
			Open(databases);
		}
	}
}
