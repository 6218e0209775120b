using System;
using System.Windows.Forms;

namespace ContactLists
{
	/// <summary>
	/// Status line and progress bar of the wizards' last page. The TS members may be set from the
	/// worker thread that does the job: they are passed on to the box's own thread.
	/// </summary>
	public class ProgressBox : UserControl
	{
		public Label labelStatus;
		private ProgressBar progressBar;

		public ProgressBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.labelStatus = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.labelStatus.Location = new System.Drawing.Point(0, 4);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(370, 18);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.progressBar.Location = new System.Drawing.Point(0, 26);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(370, 18);
			// 
			// ProgressBox
			// 
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.progressBar);
			this.Name = "ProgressBox";
			this.Size = new System.Drawing.Size(370, 58);
			this.ResumeLayout(false);
		}
		#endregion

		public int Maximum
		{
			set { progressBar.Maximum = value; }
		}

		/// <summary>
		/// A value past Maximum shows a full bar.
		/// </summary>
		public int Value
		{
			set { progressBar.Value = Math.Min(value, progressBar.Maximum); }
		}

		public int MaximumTS
		{
			get { return progressBar.Maximum; }
			set { ThreadSafe(delegate { Maximum = value; }); }
		}

		public int ValueTS
		{
			get { return progressBar.Value; }
			set { ThreadSafe(delegate { Value = value; }); }
		}

		public string StatusTS
		{
			set { ThreadSafe(delegate { labelStatus.Text = value; }); }
		}

		private void ThreadSafe(MethodInvoker set)
		{
			if (InvokeRequired) Invoke(set);
			else set();
		}
	}
}
