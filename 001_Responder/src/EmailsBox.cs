/*
 * Lists the mails of one Emails recordset in a grid and shows the selected one in a
 * ProcessedEmailBox. Bind stores the autoresponder and the recordset and calls LoadData, which
 * requeries and rebuilds both the grid rows and a parallel list of Email objects. Open, Search and
 * Clear pass the autoresponder or recordset to the dialogs on m, and Clear reloads the grid
 * afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// One mail folder of an autoresponder: its mails in a grid, the one selected below. From the
	/// tool bar a mail opens in its own window, the autoresponder's mail is searched, and the
	/// folder's older mail is cleared.
	/// </summary>
	public class EmailsBox : UserControl
	{
		public ProcessedEmailBox processedEmailBox;
		internal ToolStripButton buttonSearch;
		internal ToolStripButton buttonClear;
		private ToolStrip toolStrip;
		private ToolStripButton buttonOpen;
		private ToolStripButton buttonRefresh;
		private SplitContainer splitContainer;
		private DevExpress.XtraGrid.GridControl grid;

		private Autoresponder autoresponder;
		private Emails emails;
		/// <summary>
		/// Holds the Email for each grid row in the same order; SelectedEmail maps a row index to
		/// an Email through this list.
		/// </summary>
		private ArrayList list = new ArrayList();

		public EmailsBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonOpen = new System.Windows.Forms.ToolStripButton();
			this.buttonSearch = new System.Windows.Forms.ToolStripButton();
			this.buttonClear = new System.Windows.Forms.ToolStripButton();
			this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.grid = new DevExpress.XtraGrid.GridControl();
			this.processedEmailBox = new Responder.ProcessedEmailBox();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonOpen,
			this.buttonSearch,
			this.buttonClear,
			this.buttonRefresh});
			this.toolStrip.Name = "toolStrip";
			// 
			// buttonOpen
			// 
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Text = "Open";
			this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Text = "Search...";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Text = "Clear...";
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Text = "Refresh";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer.Panel1.Controls.Add(this.grid);
			this.splitContainer.Panel2.Controls.Add(this.processedEmailBox);
			this.splitContainer.Size = new System.Drawing.Size(600, 400);
			this.splitContainer.SplitterDistance = 160;
			// 
			// grid
			// 
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.grid.ColumnCount = 5;
			this.grid.Columns[0].HeaderText = "Date";
			this.grid.Columns[1].HeaderText = "From";
			this.grid.Columns[2].HeaderText = "To";
			this.grid.Columns[3].HeaderText = "Subject";
			this.grid.Columns[4].HeaderText = "Server's answer";
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.MultiSelect = false;
			this.grid.Name = "grid";
			this.grid.ReadOnly = true;
			this.grid.RowHeadersVisible = false;
			this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
			this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
			// 
			// processedEmailBox
			// 
			this.processedEmailBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.processedEmailBox.Name = "processedEmailBox";
			// 
			// EmailsBox
			// 
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.toolStrip);
			this.Name = "EmailsBox";
			this.Size = new System.Drawing.Size(600, 425);
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void Bind(Autoresponder autoresponder, Emails emails)
		{
			this.autoresponder = autoresponder;
			this.emails = emails;
			LoadData();
		}

		/// <summary>
		/// Reads the folder's mails again from the database.
		/// </summary>
		public void LoadData()
		{
			if (emails == null)
				return;
			// Both are cleared before the query, so old rows never remain next to newly read ones.
			list.Clear();
			grid.Rows.Clear();
			try
			{
				emails.Requery();
				for (emails.MoveFirst(); !emails.EOF; emails.MoveNext())
				{
					Email email = emails.GetEmail();
					list.Add(email);
					grid.Rows.Add(email.Date, email.From, email.Message == null ? "" : email.Message.To, email.Subject,
						email.SMTPCode == 0 ? "" : email.SMTPCode + " " + email.SMTPMessage);
				}
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
			// Nothing is selected after a load, so the lower box stays empty until a row is
			// chosen.
			grid.ClearSelection();
			processedEmailBox.Unbind();
		}

		/// <summary>
		/// The mail selected, or null.
		/// </summary>
		public Email SelectedEmail
		{
			get { return grid.SelectedRows.Count == 0 ? null : (Email)list[grid.SelectedRows[0].Index]; }
		}

		#region Events processing
		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			if (SelectedEmail != null)
				processedEmailBox.Bind(autoresponder, SelectedEmail);
		}

		private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on the column header has RowIndex -1 and is ignored.
			if (e.RowIndex >= 0)
				buttonOpen_Click(sender, e);
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			if (SelectedEmail != null)
				m.ProcessedEmailDlg.Open(autoresponder, SelectedEmail);
		}

		private void buttonSearch_Click(object sender, EventArgs e)
		{
			if (autoresponder != null)
				m.SearchEmailsDlg.Open(autoresponder);
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			if (emails == null)
				return;
			m.ClearEmailsDlg.Open(emails);
			LoadData();
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			LoadData();
		}
		#endregion
	}
}
