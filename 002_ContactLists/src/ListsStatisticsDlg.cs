using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Common;

namespace ContactLists
{
	public class ListsStatisticsDlg : DevExpress.XtraEditors.XtraForm
	{
		private Common.EmailStatisticsBox emailStatisticsBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListsStatisticsDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListsStatisticsDlg));
			this.emailStatisticsBox = new Common.EmailStatisticsBox();
			this.SuspendLayout();
			// 
			// emailStatisticsBox
			// 
			resources.ApplyResources(this.emailStatisticsBox, "emailStatisticsBox");
			this.emailStatisticsBox.Name = "emailStatisticsBox";
			this.emailStatisticsBox.SetCheckBoxes = false;
			// 
			// ListsStatisticsDlg
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.emailStatisticsBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ListsStatisticsDlg";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// GetListStatistics is called first so that statescnt holds current values before it is
		/// shown. The dialog is modal.
		/// </summary>
		public void Open(List list)
		{
			list.GetListStatistics();
			emailStatisticsBox.Open(list.statescnt, list.GetCleanCount());
			ShowDialog();
		}
	}
}
