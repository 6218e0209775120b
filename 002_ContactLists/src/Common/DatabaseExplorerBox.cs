/*
 * Pairs a TablesBox with a TableBox: Open fills the table list, and each selection change opens
 * the chosen table in tableBox.
 */
using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The tables of a database on the left, and the first rows of the selected one beside them.
	/// </summary>
	public class DatabaseExplorerBox : UserControl
	{
		public static string WizardStepName = "Select table";

		public TablesBox tablesBox;
		public TableBox tableBox;
		private Splitter splitter;
		private Database database;

		public DatabaseExplorerBox()
		{
			InitializeComponent();
			// Subscribed after InitializeComponent, which creates tablesBox; Open must set
			// database before any table is selected.
			tablesBox.listView.SelectedIndexChanged += new EventHandler(SelectedTableChanged);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.tablesBox = new Common.TablesBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.tableBox = new Common.TableBox();
			this.SuspendLayout();
			// 
			// tablesBox
			// 
			this.tablesBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.tablesBox.Name = "tablesBox";
			this.tablesBox.Size = new System.Drawing.Size(150, 300);
			// 
			// splitter
			// 
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(3, 300);
			// 
			// tableBox
			// 
			this.tableBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableBox.Name = "tableBox";
			// 
			// DatabaseExplorerBox
			// 
			this.Controls.Add(this.tableBox);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.tablesBox);
			this.Name = "DatabaseExplorerBox";
			this.Size = new System.Drawing.Size(500, 300);
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Database database)
		{
			this.database = database;
			tablesBox.Open(database);
		}

		private void SelectedTableChanged(object sender, EventArgs e)
		{
			try
			{
				if (tablesBox.SelectedTableName != null)
					tableBox.Open(database, tablesBox.SelectedTableName);
			}
			catch (Exception ex)
			{
				// A failure while opening a table is shown to the user instead of being thrown out
				// of the event handler.
				ExMgr.Alert(ex);
			}
		}
	}
}
