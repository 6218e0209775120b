/*
 * A one-page wizard. Open checks the selected list, limits the spinner to the list's size and
 * shows the form. The first Next moves records and the second Next closes with OK. A move rewrites
 * the ListName field of each record in the source list's ADO recordset, then adjusts the cached
 * Count of both lists and marks both for refresh.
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
	/// Moves the given number of addresses, the first ones of the selected list, to an existing
	/// list, a new one or Recycle.
	/// </summary>
	public class ExtractExactNumberWizard : Common.WizardBase
	{
		/// <summary>
		/// Set after the move, so the next Next closes the wizard instead of moving records again.
		/// </summary>
		private bool done;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private Label label1;
		public NumericUpDown numericUpDown;
		private FromToBox fromToBox;

		public ExtractExactNumberWizard()
		{
			InitializeComponent();
			tabsHelper = new Common.TabsHelper(this, this.xtraTabControl, this.panel);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.fromToBox = new ContactLists.FromToBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(300, 16);
			this.label1.Text = messages.Specify_count_of_emails_to_move_them_to_another_list;
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new System.Drawing.Point(320, 12);
			this.numericUpDown.Minimum = 1;
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new System.Drawing.Size(80, 20);
			// 
			// fromToBox
			// 
			this.fromToBox.Location = new System.Drawing.Point(12, 40);
			this.fromToBox.Name = "fromToBox";
			this.fromToBox.Size = new System.Drawing.Size(400, 150);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.label1);
			this.xtraTabPage1.Controls.Add(this.numericUpDown);
			this.xtraTabPage1.Controls.Add(this.fromToBox);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Text = "Extract";
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });
			// 
			// ExtractExactNumberWizard
			// 
			this.ClientSize = new System.Drawing.Size(500, 330);
			this.Name = "ExtractExactNumberWizard";
			this.Text = messages.Specify_the_number_of_emails_to_move_them_to_another_list;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// An empty list has nothing to take: the wizard does not open.
		/// </summary>
		public DialogResult Open()
		{
			List source = StaticLists.ListManager.SelectedList;
			if (source == null || source.GetCleanCount() == 0)
			{
				Common.Dialogs.Warning(messages.Choose_the_list__which_length_is_more_then_zero);
				return DialogResult.Cancel;
			}
			// The spinner ranges from 1 to the list's Count.
			numericUpDown.Maximum = source.Count;
			fromToBox.Open(ListsManager.Lists);
			fromToBox.SourceListName = source.Name;
			fromToBox.radioButtonMoveToNewList.Checked = true;
			Go("Extract");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.Open:
					labelStep.Text = messages.Specify_the_number_of_emails_to_move_them_to_another_list;
					labelDescription.Text = messages.Select_existing_list_or_enter_name_of_a_new_one;
					buttonPrev.Enabled = false;
					break;
				case ActionType.Next:
					if (done)
					{
						DialogResult = DialogResult.OK;
						Close();
						return;
					}
					List source = ListsManager.Lists[fromToBox.SourceListName];
					// A null destination means none could be resolved; Next then does nothing and
					// the page stays open.
					List result = fromToBox.GetDestination();
					if (result == null) return;

					int count = 0;
					RecordsetClass rs = source.GetRecordset();
					// Stops at whichever comes first, the end of the recordset or the chosen
					// number: asking for 50 from a list of 30 moves 30.
					for (; !rs.EOF && count < numericUpDown.Value; rs.MoveNext(), count++)
					{
						rs.Fields["ListName"].Value = result.Name;
						rs.Update(Missing.Value, Missing.Value);
					}
					// Counts are updated after both the recordset and its connection are closed.
					Common.Tools.Close(rs);
					Common.Tools.Close(rs.ActiveConnection);
					// Both counts change by the number actually moved, not by the number
					// requested.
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
