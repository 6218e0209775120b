/*
 * User control that binds a Log to a grid and lets the user view or prune its entries. Bind stores
 * the log and loads it. Refresh replaces the grid's data source with a fresh log.GetTable() and
 * reports load errors through ExMgr.Alert instead of throwing. Open and double-click pass the
 * selected row to a LogItemDlg created on first use. Clear opens ClearLogDlg and reloads only when
 * that returns OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The Log tab: the entries of a Log, the newest first. A double click or Open shows one entry, Clear deletes the
	/// entries older than an age that ClearLogDlg asks for. Refresh reads the table again.
	/// </summary>
	public class StaticLogBox : UserControl
	{
		private ToolStrip toolStrip;
		private ToolStripButton buttonRefresh;
		private ToolStripButton buttonOpen;
		private ToolStripButton buttonClear;
		private DevExpress.XtraGrid.GridControl grid;

		private Log log;
		private LogItemDlg logItemDlg;
		private ClearLogDlg clearLogDlg;

		public StaticLogBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
			this.buttonOpen = new System.Windows.Forms.ToolStripButton();
			this.buttonClear = new System.Windows.Forms.ToolStripButton();
			this.grid = new DevExpress.XtraGrid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonRefresh,
			this.buttonOpen,
			this.buttonClear});
			this.toolStrip.Name = "toolStrip";
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Text = "Refresh";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// buttonOpen
			// 
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Text = "Open";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Text = "Clear...";
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// grid
			// 
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.MultiSelect = false;
			this.grid.Name = "grid";
			this.grid.ReadOnly = true;
			this.grid.RowHeadersVisible = false;
			this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
			this.grid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.grid_DataBindingComplete);
			// 
			// StaticLogBox
			// 
			this.Controls.Add(this.grid);
			this.Controls.Add(this.toolStrip);
			this.Name = "StaticLogBox";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void Bind(Log log)
		{
			this.log = log;
			Refresh();
		}

		/// <summary>
		/// Reads the log again, then repaints.
		/// </summary>
		public override void Refresh()
		{
			if (log != null)
			{
				try
				{
					grid.DataSource = log.GetTable();
				}
				catch (Exception ex)
				{
					ExMgr.Alert(ex);
				}
			}
			// Runs even without a log, so the control still repaints.
			base.Refresh();
		}

		#region Events processing
		private void grid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// The row's key means nothing to the user; the text takes the room left.
			if (grid.Columns.Contains("ID")) grid.Columns["ID"].Visible = false;
			if (grid.Columns.Contains("Text")) grid.Columns["Text"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			Refresh();
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			if (grid.CurrentRow != null) OpenItem(grid.CurrentRow.Index);
		}

		private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 for a double-click on the header, which is ignored.
			if (e.RowIndex >= 0) OpenItem(e.RowIndex);
		}

		private void OpenItem(int index)
		{
			if (logItemDlg == null) logItemDlg = new LogItemDlg();
			// The grid is bound to a DataTable, so each row's bound item is a DataRowView.
			logItemDlg.Open(((DataRowView)grid.Rows[index].DataBoundItem).Row);
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			if (clearLogDlg == null) clearLogDlg = new ClearLogDlg();
			if (clearLogDlg.Open(log) == DialogResult.OK) Refresh();
		}
		#endregion
	}
}
