/*
 * Lists one kind of autoresponder and edits the selected one in the AutoresponderBox beside the
 * list. Bind rebuilds the list under the binding flag and picks an entry through
 * SelectAutoresponder. Selecting an entry saves the editor's pending edits before the next
 * autoresponder is bound. Check boxes and deletions are written to disk at once, and the engine
 * buttons save first so that the engine reads the current settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// The autoresponders of one kind (AutoresponderMode): the list on the left, each with the
	/// check box that lets the engine run it, and the selected one in the AutoresponderBox on the
	/// right. The tool bar creates, edits and deletes them and starts the engine.
	/// </summary>
	public class AutorespondersBox : UserControl
	{
		/// <summary>
		/// Picks the list StartWizard creates in: Followup uses the follow-up list, and any other
		/// value uses the simple one.
		/// </summary>
		public AutoresponderType AutoresponderMode;
		public AutoresponderBox autoresponderBox;
		private ToolStrip toolStrip;
		private CheckedListBox checkedListBox;
		private Splitter splitter;

		private Autoresponders autoresponders;
		// While the list is being filled, its events change nothing.
		private bool binding;

		public AutorespondersBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.checkedListBox = new System.Windows.Forms.CheckedListBox();
			this.splitter = new System.Windows.Forms.Splitter();
			this.autoresponderBox = new Responder.AutoresponderBox();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.Add("New...", null, new System.EventHandler(this.buttonNew_Click));
			this.toolStrip.Items.Add("Edit", null, new System.EventHandler(this.buttonEdit_Click));
			this.toolStrip.Items.Add("Delete", null, new System.EventHandler(this.buttonDelete_Click));
			this.toolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			this.toolStrip.Items.Add("Load && Process", null, new System.EventHandler(this.buttonLoadAndProcess_Click));
			this.toolStrip.Items.Add("Load only", null, new System.EventHandler(this.buttonLoad_Click));
			this.toolStrip.Items.Add("Process only", null, new System.EventHandler(this.buttonProcess_Click));
			this.toolStrip.Name = "toolStrip";
			// 
			// checkedListBox
			// 
			this.checkedListBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.checkedListBox.IntegralHeight = false;
			this.checkedListBox.Name = "checkedListBox";
			this.checkedListBox.Width = 200;
			this.checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_ItemCheck);
			this.checkedListBox.SelectedIndexChanged += new System.EventHandler(this.checkedListBox_SelectedIndexChanged);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter.Name = "splitter";
			// 
			// autoresponderBox
			// 
			this.autoresponderBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoresponderBox.Name = "autoresponderBox";
			this.autoresponderBox.NameChanged += new System.EventHandler(this.autoresponderBox_NameChanged);
			// 
			// AutorespondersBox
			// 
			this.Controls.Add(this.autoresponderBox);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.checkedListBox);
			this.Controls.Add(this.toolStrip);
			this.Name = "AutorespondersBox";
			this.Size = new System.Drawing.Size(680, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Lists autoresponders and keeps the one selected before, or shows the first.
		/// </summary>
		public void Bind(Autoresponders autoresponders, MainForm mainForm)
		{
			// Keeps the selection only when the same list is bound again; a different list starts
			// at 0.
			int selected = autoresponders == this.autoresponders ? checkedListBox.SelectedIndex : 0;
			this.autoresponders = autoresponders;
			binding = true;
			checkedListBox.Items.Clear();
			for (int i = 0; i < autoresponders.Count; i++)
				checkedListBox.Items.Add(autoresponders[i].Name, autoresponders[i].Checked);
			binding = false;
			// Clamps the index, e.g. selected 5 with 3 entries gives 2, and -1 becomes 0; an empty
			// list gives -1, which clears the editor.
			SelectAutoresponder(Math.Min(Math.Max(selected, 0), autoresponders.Count - 1));
		}

		private void SelectAutoresponder(int index)
		{
			if (index < 0)
			{
				autoresponderBox.Bind(null);
				return;
			}
			// Setting the index it already has raises no SelectedIndexChanged, so the handler is
			// called directly to bind the editor.
			if (checkedListBox.SelectedIndex == index)
				checkedListBox_SelectedIndexChanged(this, EventArgs.Empty);
			checkedListBox.SelectedIndex = index;
		}

		/// <summary>
		/// A new autoresponder of this box's kind, named in the wizard; the user then gives it an
		/// account, its opt-in condition and its reply, each step of which may be skipped.
		/// </summary>
		public void StartWizard()
		{
			if (m.AutoresponderWizard.New(AutoresponderMode == AutoresponderType.Followup ? m.FollowupAutoresponders : m.Autoresponders) != DialogResult.OK)
				return;
			Autoresponder autoresponder = m.AutoresponderWizard.Autoresponder;
			Bind(autoresponder.Autoresponders, m.MainForm);
			// Bind above keeps the old index when the list is the same, so the new autoresponder
			// is selected explicitly.
			SelectAutoresponder(autoresponders.IndexOf(autoresponder));
			// Each later step may be cancelled; the autoresponder is kept and saved either way.
			if (autoresponder.Accounts.Count == 0)
				m.ImportAccountsWizard.Open(autoresponder.Accounts);
			Condition condition = new Condition();
			using (ConditionWizard wizard = new ConditionWizard())
				if (wizard.Open(condition) == DialogResult.OK)
					autoresponder.OptInConditions.Add(condition);
			using (MessageWizard wizard = new MessageWizard())
				wizard.Open(autoresponder, autoresponder.Messages[0]);
			autoresponders.Serialize();
			// Binds again so that the editor shows what the wizards added.
			autoresponderBox.Bind(autoresponder);
		}

		#region Events processing
		private void checkedListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (binding || checkedListBox.SelectedIndex < 0) return;
			// The pending edits of the autoresponder being left are saved first, since Bind clears
			// Changed.
			if (autoresponderBox.Changed)
				autoresponderBox.Save();
			autoresponderBox.Bind(autoresponders[checkedListBox.SelectedIndex]);
		}

		private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (binding) return;
			// Written to disk at once.
			autoresponders[e.Index].Checked = e.NewValue == CheckState.Checked;
			autoresponders.Serialize();
		}

		private void autoresponderBox_NameChanged(object sender, EventArgs e)
		{
			int i = checkedListBox.SelectedIndex;
			if (i < 0) return;
			// The text is replaced and the check set again from the model while binding is set, so
			// checkedListBox_ItemCheck and the selection handler do nothing.
			binding = true;
			checkedListBox.Items[i] = autoresponders[i].Name;
			checkedListBox.SetItemChecked(i, autoresponders[i].Checked);
			binding = false;
		}

		private void buttonNew_Click(object sender, EventArgs e)
		{
			StartWizard();
		}

		private void buttonEdit_Click(object sender, EventArgs e)
		{
			autoresponderBox.EditName();
		}

		/// <summary>
		/// The autoresponder goes from the list, with its folder: its database, mail and messages.
		/// </summary>
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			int i = checkedListBox.SelectedIndex;
			if (i < 0 || Dialogs.Question(string.Format("Delete the autoresponder '{0}' with its mail and contacts?", autoresponders[i].Name)) != DialogResult.Yes)
				return;
			Autoresponder autoresponder = autoresponders[i];
			// The editor is unbound before the folder it showed is deleted.
			autoresponderBox.Bind(null);
			autoresponders.RemoveAt(i);
			autoresponder.DeleteDirectory();
			// Binding the same list again keeps the old index, clamped, so the next entry or the
			// new last one is shown.
			Bind(autoresponders, m.MainForm);
		}

		private void buttonLoadAndProcess_Click(object sender, EventArgs e)
		{
			// Saves the whole list first so that the engine works with what is on screen.
			autoresponderBox.Save();
			m.EmailEngine.StartLoadAndProcess();
		}

		private void buttonLoad_Click(object sender, EventArgs e)
		{
			autoresponderBox.Save();
			m.EmailEngine.StartLoad();
		}

		private void buttonProcess_Click(object sender, EventArgs e)
		{
			autoresponderBox.Save();
			m.EmailEngine.StartProcess();
		}
		#endregion
	}
}
