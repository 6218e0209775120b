using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Base of the program's dialogs: a fixed frame centred on its owner, without minimize and
	/// maximize boxes and without a taskbar button.
	/// </summary>
	public class DialogBase : DevExpress.XtraEditors.XtraForm
	{
		public DialogBase()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DialogBase
			// 
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
