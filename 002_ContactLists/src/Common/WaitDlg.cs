using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// "Please wait" window shown while the program starts.
	/// </summary>
	public class WaitDlg : Form
	{
		private Label label;

		public WaitDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label.Name = "label";
			this.label.Text = "Loading, please wait...";
			this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WaitDlg
			// 
			this.ClientSize = new System.Drawing.Size(260, 60);
			this.ControlBox = false;
			this.Controls.Add(this.label);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WaitDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Application.ProductName;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The start-up work runs on this thread right after Show, so the window paints at once.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (value) Refresh();
		}
	}
}
