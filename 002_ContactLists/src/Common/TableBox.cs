/*
 * Loads up to 25 rows of a named table into dt over the database's ADO connection, turning every
 * value into a string, and binds the grid to it. The columns take the recordset's field names and
 * order.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The first rows of a table of a database, in a grid; dt holds them, under the table's column names.
	/// </summary>
	public class TableBox : UserControl
	{
		public DataTable dt = new DataTable();
		private DataGrid dataGrid;

		public TableBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.dataGrid = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.CaptionVisible = false;
			this.dataGrid.DataMember = "";
			this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			// 
			// TableBox
			// 
			this.Controls.Add(this.dataGrid);
			this.Name = "TableBox";
			this.Size = new System.Drawing.Size(300, 150);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void Open(Database database, string tableName)
		{
			ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
			rs.Open("SELECT TOP 25 * FROM [" + tableName + "]", database.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockReadOnly, (int)ADODB.CommandTypeEnum.adCmdText);
			dt = new DataTable(tableName);
			foreach (ADODB.Field field in rs.Fields)
			{
				// Added with no type, so each column holds strings, which matches the
				// Convert.ToString values below.
				dt.Columns.Add(field.Name);
			}
			for (; !rs.EOF; rs.MoveNext())
			{
				DataRow row = dt.NewRow();
				for (int i = 0; i < dt.Columns.Count; i++)
				{
					row[i] = Convert.ToString(rs.Fields[i].Value);
				}
				dt.Rows.Add(row);
			}
			rs.Close();
			dataGrid.DataSource = dt;
		}
	}
}
