/*
 * Lists the names held by a Templates set and shows the page of the selected one in explorerBox,
 * which is rebound on each selection. Bind must come before any event, since every handler uses
 * the templates it stores. Creating and deleting go through Templates and then refill the list
 * with Fill, while a rename is applied by the list's own label edit.
 */
using System;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// The Templates tab: the stored templates on the left, the page of the one selected on the right. Bound with
	/// edit set, its tool bar creates, edits, renames (in place, as a file name is) and deletes them.
	/// </summary>
	public class TemplateBox : UserControl
	{
		public IExplorerBox explorerBox;

		private ToolStrip toolStrip;
		private ToolStripButton buttonNew;
		private ToolStripButton buttonEdit;
		private ToolStripButton buttonRename;
		private ToolStripButton buttonDelete;
		private SplitContainer splitContainer;
		private ListView listView;

		private Templates templates;

		public TemplateBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonNew = new System.Windows.Forms.ToolStripButton();
			this.buttonEdit = new System.Windows.Forms.ToolStripButton();
			this.buttonRename = new System.Windows.Forms.ToolStripButton();
			this.buttonDelete = new System.Windows.Forms.ToolStripButton();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.listView = new System.Windows.Forms.ListView();
			this.explorerBox = new Responder.IExplorerBox();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.buttonNew,
			this.buttonEdit,
			this.buttonRename,
			this.buttonDelete});
			this.toolStrip.Name = "toolStrip";
			// 
			// buttonNew
			// 
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Text = "New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Text = "Edit";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonRename
			// 
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Text = "Rename";
			this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.Size = new System.Drawing.Size(600, 400);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.listView);
			this.splitContainer.Panel2.Controls.Add(this.explorerBox);
			this.splitContainer.SplitterDistance = 200;
			// 
			// listView
			// 
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.HideSelection = false;
			this.listView.LabelEdit = true;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.View = System.Windows.Forms.View.List;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView_AfterLabelEdit);
			this.listView.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
			// 
			// explorerBox
			// 
			this.explorerBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorerBox.Name = "explorerBox";
			// 
			// TemplateBox
			// 
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.toolStrip);
			this.Name = "TemplateBox";
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The selected template, or null.
		/// </summary>
		public string SelectedName
		{
			get { return listView.SelectedItems.Count > 0 ? listView.SelectedItems[0].Text : null; }
		}

		/// <summary>
		/// Lists the templates again, keeping the one selected.
		/// </summary>
		public void Bind(Templates templates, bool edit)
		{
			this.templates = templates;
			toolStrip.Visible = edit;
			listView.LabelEdit = edit;
			// SelectedName is read before Fill clears the items, so the same name is selected
			// again if the set still holds it.
			Fill(SelectedName);
		}

		private void Fill(string selectedName)
		{
			listView.Items.Clear();
			foreach (string name in templates)
			{
				listView.Items.Add(name).Selected = name == selectedName;
			}
			// When nothing matches selectedName, as after a delete, nothing is selected and the
			// page shown is cleared.
			if (SelectedName == null) explorerBox.Unbind();
		}

		#region Events processing
		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedName != null) explorerBox.Bind(templates.GetFileName(SelectedName));
		}

		private void buttonNew_Click(object sender, EventArgs e)
		{
			try
			{
				string name = templates.New();
				Fill(name);
				// Fill selected the new name, so the first selected item is the new template,
				// opened for renaming at once.
				listView.SelectedItems[0].BeginEdit();
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}

		/// <summary>
		/// The page of the template opens in the message editor, in a dialog of its own; OK saves it there.
		/// </summary>
		private void buttonEdit_Click(object sender, EventArgs e)
		{
			string name = SelectedName;
			if (name == null) return;
			using (DialogBase dlg = new DialogBase())
			{
				EmailEditBox emailEditBox = new EmailEditBox();
				emailEditBox.Dock = DockStyle.Fill;
				Button buttonOK = new Button();
				buttonOK.Name = "buttonOK";
				buttonOK.Text = "OK";
				buttonOK.Dock = DockStyle.Right;
				// The dialog closes only when Save returns true; otherwise it stays open with the
				// edits.
				buttonOK.Click += delegate { if (emailEditBox.Save()) dlg.DialogResult = DialogResult.OK; };
				Button buttonCancel = new Button();
				buttonCancel.Text = "Cancel";
				buttonCancel.Dock = DockStyle.Right;
				buttonCancel.DialogResult = DialogResult.Cancel;
				Panel panelButtons = new Panel();
				panelButtons.Dock = DockStyle.Bottom;
				panelButtons.Height = 28;
				panelButtons.Controls.Add(buttonOK);
				panelButtons.Controls.Add(buttonCancel);
				dlg.Controls.Add(emailEditBox);
				// Added after the editor so it is docked to the bottom first and the editor fills
				// the space above it.
				dlg.Controls.Add(panelButtons);
				dlg.CancelButton = buttonCancel;
				dlg.ClientSize = new System.Drawing.Size(700, 500);
				dlg.FormBorderStyle = FormBorderStyle.Sizable;
				dlg.Text = "Template: " + name;
				emailEditBox.Open(templates.GetDirName(name));
				// The page is rebound only after OK, so the right pane shows the saved file.
				if (dlg.ShowDialog(this) == DialogResult.OK) explorerBox.Bind(templates.GetFileName(name));
			}
		}

		private void buttonRename_Click(object sender, EventArgs e)
		{
			if (SelectedName != null) listView.SelectedItems[0].BeginEdit();
		}

		/// <summary>
		/// A refused name is told and the template keeps its name.
		/// </summary>
		private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			string name = listView.Items[e.Item].Text;
			// Label is null when the edit is cancelled, and an unchanged name needs no rename.
			if (e.Label == null || e.Label == name) return;
			try
			{
				templates.Rename(name, e.Label);
			}
			catch (Exception ex)
			{
				Dialogs.Error(ex.Message);
				// Keeps the old text on the item, since the list commits the label only after this
				// handler returns.
				e.CancelEdit = true;
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			string name = SelectedName;
			if (name == null || Dialogs.Confirm(string.Format("Delete the template '{0}'?", name)) != DialogResult.OK) return;
			try
			{
				templates.Delete(name);
			}
			catch (Exception ex)
			{
				ExMgr.Alert(ex);
			}
			// Runs even when Delete throws, so the list shows what the set holds and the selection
			// is cleared.
			Fill(null);
		}
		#endregion
	}
}
