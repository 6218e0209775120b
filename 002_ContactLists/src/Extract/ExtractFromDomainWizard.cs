/*
 * A one-page wizard with two modes. Open sets the captions for the chosen mode, points the source
 * at the selected list and shows the form. The first Next scans every record of the source
 * recordset and moves the matching ones by rewriting ListName, then updates both lists' counts.
 * The second Next closes with OK. Matching is a case-insensitive substring search.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ADODB;
using ContactLists.Properties;

namespace ContactLists.Extract
{
	/// <summary>
	/// Moves the addresses of the selected list whose domain (the part after the @, Modes.Domain)
	/// or whose name (the part before it, Modes.Name) contains one of the texts given, one a line,
	/// to an existing list, a new one or Recycle.
	/// </summary>
	public class ExtractFromDomainWizard : Common.WizardBase
	{
		public enum Modes { Domain, Name }

		/// <summary>
		/// Chosen in Open; it sets the captions and decides which side of the @ is searched.
		/// </summary>
		private Modes mode;
		/// <summary>
		/// Set after the move, so the next Next closes the wizard instead of scanning again.
		/// </summary>
		private bool done;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private Label label1;
		private TextBox textBoxItems;
		private FromToBox fromToBox;

		public ExtractFromDomainWizard()
		{
			InitializeComponent();
			tabsHelper = new Common.TabsHelper(this, this.xtraTabControl, this.panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxItems = new System.Windows.Forms.TextBox();
			this.fromToBox = new ContactLists.FromToBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 16);
			// 
			// textBoxItems
			// 
			this.textBoxItems.Location = new System.Drawing.Point(12, 26);
			this.textBoxItems.Multiline = true;
			this.textBoxItems.Name = "textBoxItems";
			this.textBoxItems.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxItems.Size = new System.Drawing.Size(400, 70);
			// 
			// fromToBox
			// 
			this.fromToBox.Location = new System.Drawing.Point(12, 104);
			this.fromToBox.Name = "fromToBox";
			this.fromToBox.Size = new System.Drawing.Size(400, 150);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.label1);
			this.xtraTabPage1.Controls.Add(this.textBoxItems);
			this.xtraTabPage1.Controls.Add(this.fromToBox);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Text = "Extract";
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });
			// 
			// ExtractFromDomainWizard
			// 
			this.ClientSize = new System.Drawing.Size(500, 380);
			this.Name = "ExtractFromDomainWizard";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Modes mode)
		{
			this.mode = mode;
			fromToBox.Open(ListsManager.Lists);
			fromToBox.SourceListName = StaticLists.ListManager.SelectedListName;
			fromToBox.radioButtonMoveToNewList.Checked = true;
			if (mode == Modes.Domain)
			{
				Text = messages.Extract_email_addresses_containing_specified_domains;
				label1.Text = messages.Specify_Domains;
			}
			else
			{
				Text = messages.Extract_Names_Wizard;
				label1.Text = messages.Names__each_per_line_;
			}
			Go("Extract");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.Open:
					labelStep.Text = mode == Modes.Domain ? messages.Specify_Domains : messages.Specify_Names;
					labelDescription.Text = mode == Modes.Domain ? messages.Extract_email_addresses_containing_specified_domains : messages.Extract_email_addresses_containing_specified_names;
					buttonPrev.Enabled = false;
					break;
				case ActionType.Next:
					if (done)
					{
						DialogResult = DialogResult.OK;
						Close();
						return;
					}
					// Lowercased once and split on line breaks with empty entries dropped, so
					// blank lines and CR/LF pairs yield no items.
					string[] items = textBoxItems.Text.ToLower().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					if (items.Length == 0)
					{
						// The step caption also serves as the warning text when no items were
						// entered.
						Common.Dialogs.Warning(labelStep.Text);
						return;
					}
					List source = ListsManager.Lists[fromToBox.SourceListName];
					List result = fromToBox.GetDestination();
					if (result == null) return;

					int count = 0;
					RecordsetClass rs = source.GetRecordset();
					for (; !rs.EOF; rs.MoveNext())
					{
						string email = Convert.ToString(rs.Fields["Email"].Value).ToLower();
						int at = email.LastIndexOf('@');
						// With no @, at is -1: Domain mode searches the whole address, and
						// Math.Max makes Name mode search an empty string.
						string part = mode == Modes.Domain ? email.Substring(at + 1) : email.Substring(0, Math.Max(at, 0));
						foreach (string item in items)
						{
							// Items are trimmed before matching, and any substring counts, so
							// "mail" also matches "gmail.com".
							if (item.Trim().Length == 0 || part.IndexOf(item.Trim()) < 0) continue;
							rs.Fields["ListName"].Value = result.Name;
							rs.Update(Missing.Value, Missing.Value);
							count++;
							// The break stops at the first matching item, so each record is moved
							// and counted only once.
							break;
						}
					}
					Common.Tools.Close(rs);
					Common.Tools.Close(rs.ActiveConnection);
					// Both cached counts change by the number of records actually moved.
					source.Count -= count;
					result.Count += count;
					source.needRefresh = result.needRefresh = true;
					StaticLists.ListManager.SelectedList = result;

					labelDescription.Text = string.Format("{0} {1}", count, messages.contacts_have_been_extracted);
					buttonNext.Text = FinishText;
					xtraTabPage1.Enabled = false;
					done = true;
					break;
			}
		}
	}
}
