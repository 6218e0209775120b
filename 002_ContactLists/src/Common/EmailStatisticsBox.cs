/*
 * Shows, in a three-column list, how many of a list's contacts ended in each sending result and
 * what share of cleanCount that is, followed by a Total row. Open rebuilds the list on every call,
 * and a code with no entry in StaticCommon.SendingResults is shown by its number.
 */
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The count of a list's contacts per sending result (StaticCommon.SendingResults, by code), and
	/// their total.
	/// </summary>
	public class EmailStatisticsBox : UserControl
	{
		private ListView listView;

		public EmailStatisticsBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.listView = new ListView();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.Add("Status", 150);
			this.listView.Columns.Add("Count", 80);
			this.listView.Columns.Add("%", 60);
			this.listView.Dock = DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.Name = "listView";
			this.listView.View = View.Details;
			// 
			// EmailStatisticsBox
			// 
			this.Controls.Add(this.listView);
			this.Name = "EmailStatisticsBox";
			this.ResumeLayout(false);
		}
		#endregion

		public bool SetCheckBoxes
		{
			set { listView.CheckBoxes = value; }
		}

		public void Open(int[] statesCount, int cleanCount)
		{
			listView.Items.Clear();
			for (int code = 0; code < statesCount.Length; code++)
			{
				string name = StaticCommon.SendingResults != null && code < StaticCommon.SendingResults.Count ? StaticCommon.SendingResults[code].Name : code.ToString();
				listView.Items.Add(new ListViewItem(new string[] { name, statesCount[code].ToString(), Percent(statesCount[code], cleanCount) }));
			}
			listView.Items.Add(new ListViewItem(new string[] { "Total", cleanCount.ToString(), Percent(cleanCount, cleanCount) }));
		}

		private static string Percent(int count, int total)
		{
			// A total of 0 makes every row show 0; otherwise 7 of 40 gives 17.5 and 1 of 3 gives
			// 33.3.
			return total == 0 ? "0" : (100.0 * count / total).ToString("0.#");
		}
	}
}
