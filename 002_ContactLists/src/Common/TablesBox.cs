/*
 * Single-selection list of a database's table names. Open clears it and refills it from
 * database.GetTableNames(), and SelectedTableName reads the text of the chosen item.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The tables of a database in a list; one is selected at a time.
	/// </summary>
	public class TablesBox : UserControl
	{
		public ListView listView;
		private ColumnHeader columnName;

		public TablesBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName });
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.View = System.Windows.Forms.View.Details;
			this.columnName.Text = "Table";
			this.columnName.Width = 140;
			// 
			// TablesBox
			// 
			this.Controls.Add(this.listView);
			this.Name = "TablesBox";
			this.Size = new System.Drawing.Size(150, 300);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Null while no table is selected.
		/// </summary>
		public string SelectedTableName
		{
			get { return listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Text : null; }
		}

		public void Open(Database database)
		{
			// Clearing also drops any selection, so SelectedTableName is null after each Open.
			listView.Items.Clear();
			foreach (string name in database.GetTableNames())
			{
				listView.Items.Add(name);
			}
		}
	}
}
