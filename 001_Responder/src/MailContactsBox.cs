/*
 * Shows the six mail folders of one autoresponder, each in an EmailsBox tab, and a Contacts tab
 * whose grid is bound to the contacts data table. Bind must come first: it stores the
 * autoresponder, hands each folder to its EmailsBox and loads the contacts. LoadData and the
 * Refresh button reload everything. The import, export and follow-up buttons work on that same
 * autoresponder and reload the grid after a change. The stored autoresponder is the only state the
 * handlers share.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// The mail folders of an autoresponder (Inbox, Processed, Outgoing, Sent, Bounce, Loop) and
	/// its contacts, one tab each. The contacts are imported from and exported to text files, and
	/// a contact's next follow-up message is chosen here.
	/// </summary>
	public class MailContactsBox : UserControl
	{
		public EmailsBox emailsBoxInbox, emailsBoxProcessed, emailsBoxOutgoing, emailsBoxSent, emailsBoxBounce, emailsBoxLoop;
		private TabControl tabControl;
		private TabPage tabPageContacts;
		private ToolStrip toolStripContacts;
		private ToolStripButton buttonImport;
		private ToolStripButton buttonExport;
		private ToolStripButton buttonSetFollowup;
		private ToolStripButton buttonRefresh;
		private DevExpress.XtraGrid.GridControl gridContacts;

		/// <summary>
		/// Null until Bind. LoadData and the button handlers do nothing while it is null, and
		/// LoadContacts is reached only from Bind or after such a check.
		/// </summary>
		private Autoresponder autoresponder;

		public MailContactsBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.emailsBoxInbox = new Responder.EmailsBox();
			this.emailsBoxProcessed = new Responder.EmailsBox();
			this.emailsBoxOutgoing = new Responder.EmailsBox();
			this.emailsBoxSent = new Responder.EmailsBox();
			this.emailsBoxBounce = new Responder.EmailsBox();
			this.emailsBoxLoop = new Responder.EmailsBox();
			this.tabPageContacts = new System.Windows.Forms.TabPage();
			this.toolStripContacts = new System.Windows.Forms.ToolStrip();
			this.buttonImport = new System.Windows.Forms.ToolStripButton();
			this.buttonExport = new System.Windows.Forms.ToolStripButton();
			this.buttonSetFollowup = new System.Windows.Forms.ToolStripButton();
			this.buttonRefresh = new System.Windows.Forms.ToolStripButton();
			this.gridContacts = new DevExpress.XtraGrid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.gridContacts)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabPageContacts.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(Page("Inbox", this.emailsBoxInbox));
			this.tabControl.Controls.Add(Page("Processed", this.emailsBoxProcessed));
			this.tabControl.Controls.Add(Page("Outgoing", this.emailsBoxOutgoing));
			this.tabControl.Controls.Add(Page("Sent", this.emailsBoxSent));
			this.tabControl.Controls.Add(Page("Bounce", this.emailsBoxBounce));
			this.tabControl.Controls.Add(Page("Loop", this.emailsBoxLoop));
			this.tabControl.Controls.Add(this.tabPageContacts);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			// 
			// tabPageContacts
			// 
			this.tabPageContacts.Controls.Add(this.gridContacts);
			this.tabPageContacts.Controls.Add(this.toolStripContacts);
			this.tabPageContacts.Name = "tabPageContacts";
			this.tabPageContacts.Text = "Contacts";
			// 
			// toolStripContacts
			// 
			this.toolStripContacts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonImport,
			this.buttonExport,
			this.buttonSetFollowup,
			this.buttonRefresh});
			this.toolStripContacts.Name = "toolStripContacts";
			// 
			// buttonImport
			// 
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Text = "Import...";
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Text = "Export...";
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// buttonSetFollowup
			// 
			this.buttonSetFollowup.Name = "buttonSetFollowup";
			this.buttonSetFollowup.Text = "Next follow-up...";
			this.buttonSetFollowup.Click += new System.EventHandler(this.buttonSetFollowup_Click);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Text = "Refresh";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// gridContacts
			// 
			this.gridContacts.AllowUserToAddRows = false;
			this.gridContacts.AllowUserToDeleteRows = false;
			this.gridContacts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.gridContacts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridContacts.MultiSelect = false;
			this.gridContacts.Name = "gridContacts";
			this.gridContacts.ReadOnly = true;
			this.gridContacts.RowHeadersVisible = false;
			this.gridContacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridContacts.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.gridContacts_DataBindingComplete);
			// 
			// MailContactsBox
			// 
			this.Controls.Add(this.tabControl);
			this.Name = "MailContactsBox";
			this.Size = new System.Drawing.Size(600, 450);
			((System.ComponentModel.ISupportInitialize)(this.gridContacts)).EndInit();
			this.tabPageContacts.ResumeLayout(false);
			this.tabPageContacts.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Docks the EmailsBox to fill a new tab titled text. The order of the calls in
		/// InitializeComponent fixes the order of the folder tabs.
		/// </summary>
		private static TabPage Page(string text, EmailsBox emailsBox)
		{
			TabPage page = new TabPage(text);
			emailsBox.Dock = DockStyle.Fill;
			page.Controls.Add(emailsBox);
			return page;
		}

		public void Bind(Autoresponder autoresponder)
		{
			// Set first, so that the DataBindingComplete raised while LoadContacts binds the grid
			// can already pick the column view for this autoresponder's type.
			this.autoresponder = autoresponder;
			emailsBoxInbox.Bind(autoresponder, autoresponder.Inbox);
			emailsBoxProcessed.Bind(autoresponder, autoresponder.Processed);
			emailsBoxOutgoing.Bind(autoresponder, autoresponder.Outgoing);
			emailsBoxSent.Bind(autoresponder, autoresponder.Sent);
			emailsBoxBounce.Bind(autoresponder, autoresponder.Bounce);
			emailsBoxLoop.Bind(autoresponder, autoresponder.Loop);
			LoadContacts();
		}

		/// <summary>
		/// Reads the folders and contacts again; nothing while no autoresponder is bound.
		/// </summary>
		public void LoadData()
		{
			if (autoresponder == null)
				return;
			emailsBoxInbox.LoadData();
			emailsBoxProcessed.LoadData();
			emailsBoxOutgoing.LoadData();
			emailsBoxSent.LoadData();
			emailsBoxBounce.LoadData();
			emailsBoxLoop.LoadData();
			LoadContacts();
		}

		private void LoadContacts()
		{
			try
			{
				// Clearing the source first makes the assignment below a real change even when the
				// same table comes back, so the grid rebinds and its columns are set again.
				gridContacts.DataSource = null;
				autoresponder.Contacts.LoadAllRecords();
				gridContacts.DataSource = autoresponder.Contacts.dataTable;
			}
			catch (Exception ex)
			{
				// On failure the error is shown and the grid stays empty, because its source was
				// already cleared.
				ExMgr.Alert(ex);
			}
		}

		#region Events processing
		/// <summary>
		/// The columns shown are those of the contacts view of the autoresponder's kind. The grid
		/// makes its columns anew each time it binds, also when it is first shown.
		/// </summary>
		private void gridContacts_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			// A Followup autoresponder gets Contacts.TableViewInfoFollowUp and any other type gets
			// Contacts.TableViewInfo. With none bound, the columns are left as they are.
			TableViewInfo view = autoresponder == null ? null : autoresponder.Type == AutoresponderType.Followup ? Contacts.TableViewInfoFollowUp : Contacts.TableViewInfo;
			if (view == null)
				return;
			// Everything is hidden first, so a table column missing from the view stays hidden; a
			// view entry with no matching column is skipped below.
			foreach (DataGridViewColumn column in gridContacts.Columns)
			{
				column.Visible = false;
			}
			for (int i = 0; i < view.Count; i++)
			{
				DataGridViewColumn column = gridContacts.Columns[view[i].Name];
				if (column != null)
					column.Visible = view[i].Visible;
			}
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			// The grid reloads only when the import returns OK.
			if (autoresponder != null && autoresponder.Contacts.ImportFromTextFile() == DialogResult.OK)
				LoadContacts();
		}

		private void buttonExport_Click(object sender, EventArgs e)
		{
			if (autoresponder != null)
				autoresponder.Contacts.ExportToTextFile(autoresponder.fileNameDB);
		}

		private void buttonSetFollowup_Click(object sender, EventArgs e)
		{
			// Nothing happens when no contact is selected; MultiSelect is off, so at most one row
			// can be.
			if (autoresponder == null || gridContacts.SelectedRows.Count == 0)
				return;
			DataRow row = ((DataRowView)gridContacts.SelectedRows[0].DataBoundItem).Row;
			SetFollowupDlg dlg = new SetFollowupDlg();
			if (dlg.Open(autoresponder.Messages) != DialogResult.OK)
				return;
			// The contact is fetched again by the row's Id, and only its FollowUp is changed
			// before it is written back and the grid reloaded.
			Contact contact = autoresponder.Contacts.GetContactByID(Convert.ToInt32(row["Id"]));
			contact.FollowUp = dlg.FollowUp;
			autoresponder.Contacts.Update(contact);
			LoadContacts();
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			LoadData();
		}
		#endregion
	}
}
