using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// A grid of the rows of a table, in the visible columns of a TableViewInfo, with a pane below
	/// that shows the log of the focused row. The field mappings name the ID and Log columns.
	/// </summary>
	public class EmailListBox : UserControl
	{
		private DataGridView grid;
		private Splitter splitter;
		private TextBox textBoxLog;
		private ADODBComponents.AdoDynamicTable table;
		private TableViewInfo tableViewInfo;
		private FieldMappings fieldMappings;

		public EmailListBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.grid = new DataGridView();
			this.splitter = new Splitter();
			this.textBoxLog = new TextBox();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.AutoGenerateColumns = false;
			this.grid.Dock = DockStyle.Fill;
			this.grid.Name = "grid";
			this.grid.ReadOnly = true;
			this.grid.RowHeadersVisible = false;
			this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grid.SelectionChanged += new EventHandler(this.grid_SelectionChanged);
			// 
			// splitter
			// 
			this.splitter.Dock = DockStyle.Bottom;
			this.splitter.Name = "splitter";
			// 
			// textBoxLog
			// 
			this.textBoxLog.Dock = DockStyle.Bottom;
			this.textBoxLog.Height = 80;
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.ScrollBars = ScrollBars.Vertical;
			// 
			// EmailListBox
			// 
			this.Controls.Add(this.grid);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.textBoxLog);
			this.Name = "EmailListBox";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public bool LogVisible
		{
			set { textBoxLog.Visible = splitter.Visible = value; }
		}

		public void Bind(ADODBComponents.AdoDynamicTable table, TableViewInfo tableViewInfo, FieldMappings fieldMappings)
		{
			this.table = table;
			this.tableViewInfo = tableViewInfo;
			this.fieldMappings = fieldMappings;
			Fill();
		}

		public void Unbind()
		{
			table = null;
			grid.DataSource = null;
			textBoxLog.Text = "";
		}

		/// <summary>
		/// Reads the table's rows again from the database.
		/// </summary>
		public void LoadData()
		{
			if (table == null) return;
			table.Requery();
			Fill();
		}

		/// <summary>
		/// The selected rows, each as MemFields of all its columns.
		/// </summary>
		public ArrayList GetSelectedItems()
		{
			ArrayList items = new ArrayList();
			foreach (DataGridViewRow gridRow in grid.SelectedRows)
			{
				DataRow row = ((DataRowView) gridRow.DataBoundItem).Row;
				MemFields fields = new MemFields();
				foreach (DataColumn column in row.Table.Columns)
				{
					fields.Add(column.ColumnName, row[column]);
				}
				items.Add(fields);
			}
			return items;
		}

		private void Fill()
		{
			// The columns of the view come first, in its order; the others, ID and Log among them,
			// are there hidden.
			DataTable data = new DataTable();
			grid.DataSource = null;
			grid.Columns.Clear();
			if (table != null)
			{
				for (int i = 0; i < tableViewInfo.Count; i++)
				{
					foreach (ADODB.Field field in table.Fields)
					{
						if (string.Equals(field.Name, tableViewInfo[i].Name, StringComparison.OrdinalIgnoreCase)) AddColumn(data, field.Name, tableViewInfo[i].Caption, tableViewInfo[i].Visible);
					}
				}
				foreach (ADODB.Field field in table.Fields)
				{
					if (!data.Columns.Contains(field.Name)) AddColumn(data, field.Name, field.Name, false);
				}
				for (table.MoveFirst(); !table.EOF; table.MoveNext())
				{
					DataRow row = data.NewRow();
					foreach (ADODB.Field field in table.Fields)
					{
						row[field.Name] = field.Value;
					}
					data.Rows.Add(row);
				}
			}
			grid.DataSource = data;
			grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
		}

		private void AddColumn(DataTable data, string name, string caption, bool visible)
		{
			data.Columns.Add(name, typeof(object));
			DataGridViewColumn column = new DataGridViewTextBoxColumn();
			column.DataPropertyName = column.Name = name;
			column.HeaderText = caption;
			column.Visible = visible;
			grid.Columns.Add(column);
		}

		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			// The log of the first selected row alone is shown: the other rows are not read.
			textBoxLog.Text = "";
			if (grid.SelectedRows.Count == 0) return;
			DataRow row = ((DataRowView) grid.SelectedRows[0].DataBoundItem).Row;
			string column = fieldMappings["Log"].TableField;
			if (row.Table.Columns.Contains(column)) textBoxLog.Text = Convert.ToString(row[column]);
		}
	}
}
