/*
 * Splits the selected list by rewriting the ListName of its rows through an ADO recordset. Open
 * caps the part size at the list's count and starts the wizard. The first Next walks the records,
 * and the done flag turns the next Next into Finish.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ADODB;
using ContactLists.Properties;

namespace ContactLists
{
	/// <summary>
	/// Splits the selected list into lists of the given number of addresses: the first ones stay,
	/// each next part goes to a list named after it with the part's number ("Clients 2", ...).
	/// </summary>
	public class SplitListWizard : Common.WizardBase
	{
		private bool done;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private Label label1;
		public NumericUpDown numericUpDown;

		public SplitListWizard()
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
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(300, 16);
			this.label1.Text = messages.Specify_Number_of_Email_Addresses_per_each_List;
			// 
			// numericUpDown
			// 
			this.numericUpDown.Location = new System.Drawing.Point(320, 12);
			this.numericUpDown.Minimum = 1;
			this.numericUpDown.Name = "numericUpDown";
			this.numericUpDown.Size = new System.Drawing.Size(80, 20);
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.label1);
			this.xtraTabPage1.Controls.Add(this.numericUpDown);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Text = "Split";
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1 });
			// 
			// SplitListWizard
			// 
			this.Name = "SplitListWizard";
			this.Text = "Split List";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open()
		{
			numericUpDown.Maximum = StaticLists.ListManager.SelectedList.Count;
			// Defaults to 10, or to the whole list when it is smaller.
			numericUpDown.Value = Math.Min(10, numericUpDown.Maximum);
			Go("Split");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.Open:
					labelStep.Text = messages.Specify_Number_of_Email_Addresses_per_each_List;
					labelDescription.Text = StaticLists.ListManager.SelectedListName;
					buttonPrev.Enabled = false;
					break;
				case ActionType.Next:
					if (done)
					{
						DialogResult = DialogResult.OK;
						Close();
						return;
					}
					List source = StaticLists.ListManager.SelectedList;
					List part = source;
					int size = (int) numericUpDown.Value, count = 0;
					RecordsetClass rs = source.GetRecordset();
					// With size 10 and 25 records, records 0 to 9 stay, 10 to 19 go to "Clients 2"
					// and 20 to 24 go to "Clients 3", 15 moved in all.
					for (int i = 0; !rs.EOF; rs.MoveNext(), i++)
					{
						if (i % size == 0 && i > 0)
						{
							string name = string.Format("{0} {1}", source.Name, i / size + 1);
							// An existing list with that name takes the records too.
							part = ListsManager.Lists[name];
							// When no more lists may be created, the loop stops: records already
							// moved stay moved and the rest stay in the source.
							if (part == null && !ListsManager.Registration.CanSave && ListsManager.Lists.Count >= StaticLists.TrialListsCount)
							{
								ListsManager.Registration.YouCantCreateList();
								break;
							}
							if (part == null) ListsManager.Lists.Add(part = new List(name, ""));
							part.needRefresh = true;
						}
						// The first part is the source itself, so its records are left as they
						// are.
						if (part == source) continue;
						rs.Fields["ListName"].Value = part.Name;
						rs.Update(Missing.Value, Missing.Value);
						part.Count++;
						count++;
					}
					Common.Tools.Close(rs);
					Common.Tools.Close(rs.ActiveConnection);
					// Counts are kept here: each part has gained its moved records, and the source
					// loses them.
					source.Count -= count;
					source.needRefresh = true;

					labelDescription.Text = string.Format("{0} {1}", count, messages.contacts_have_been_extracted);
					buttonNext.Text = FinishText;
					xtraTabPage1.Enabled = false;
					done = true;
					break;
			}
		}
	}
}
