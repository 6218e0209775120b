using System;
using System.Data;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Lists who opened a message (link "") or clicked one of its links, as the tracking service reports it.
	/// </summary>
	public class OpenStatisticsBox : UserControl
	{
		private const int PageSize = 100;
		private DevExpress.XtraGrid.GridControl gridControl;
		public DataTable Table;

		public OpenStatisticsBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.SuspendLayout();
			// 
			// gridControl
			// 
			this.gridControl.Dock = DockStyle.Fill;
			this.gridControl.Name = "gridControl";
			this.gridControl.ReadOnly = true;
			// 
			// OpenStatisticsBox
			// 
			this.Controls.Add(this.gridControl);
			this.Name = "OpenStatisticsBox";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the whole report of the link, page by page; on a failed read, what was read.
		/// </summary>
		public void Bind(int messageID, string link)
		{
			Table = new DataTable();
			for (int startID = 0; ; )
			{
				DataTable page = m.TrackProxy.GetReport(messageID, link, PageSize, startID);
				if (page == null) break;
				Table.Merge(page);
				if (page.Rows.Count < PageSize) break;
				startID = Convert.ToInt32(page.Rows[page.Rows.Count - 1]["ID"]);
			}
			gridControl.DataSource = Table;
		}
	}
}
