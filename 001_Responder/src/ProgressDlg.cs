/*
 * Modal progress dialog that runs a worker thread and shows its progress. Start stores the
 * ThreadStart and the thread name, then shows the dialog over m.MainForm, and the Load handler
 * starts that delegate on a background thread kept in EmailEngine.RunThread. The worker reports
 * through the TS property setters, which use Invoke on the main form with the delegates cached in
 * the constructor; the Set methods then update the bar and the log. Cancel aborts the worker while
 * it is alive and otherwise hides the dialog.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
    /// Summary description for ProgressDlg.
	/// </summary>
	public class ProgressDlg : Common.DialogBase
    {
		private System.Windows.Forms.Button buttonChancel;
		private System.ComponentModel.Container components = null;
		public  System.Windows.Forms.ProgressBar progressBar;
		public  System.Windows.Forms.Label label;
		public System.Windows.Forms.TextBox textBoxLog;
		/// <summary>
		/// These delegates are created once in the constructor and reused for every Invoke call.
		/// </summary>
		private Common.IntDelegate handleSetMaximum;
		private Common.IntDelegate handleSetMinimum;
		private Common.IntDelegate handleSetValue;
		private Common.VoidStringDelegate handleSetLogValue;
		public  System.Windows.Forms.StatusBar statusBar;

		//***********************************************************************
		#region Public properties

		//***********************************************************************
		public int MaximumTS
		{
			// Getters read the controls directly without marshalling, while setters go through
			// Invoke.
			get {return progressBar.Maximum;}
			set {ThreadSafeMaximum(value);}
		}

		//***********************************************************************
		public int MinimumTS
		{
			get {return progressBar.Minimum;}
			set {ThreadSafeMinimum(value);}
		}

		//***********************************************************************
		public int ValueTS
		{
			get {return progressBar.Value;}
			set {ThreadSafeValue(value);}
		}

		//***********************************************************************
		public string LogValueTS
		{
			get {return textBoxLog.Text;}
			set {ThreadSafeLogValue(value);}
		}

		//***********************************************************************
		#endregion
		//***********************************************************************

		private ThreadStart threadStart;
		/// <summary>
		/// Start sets threadStart and threadName and the Load handler reads them, so Start must
		/// store them before ShowDialog raises Load.
		/// </summary>
		private string threadName;

		//***********************************************************************
		#region Constructor

		//***********************************************************************
		public ProgressDlg()
		{
			InitializeComponent();
			handleSetMaximum	= new Common.IntDelegate(this.SetMaximum);
			handleSetMinimum	= new Common.IntDelegate(this.SetMinimum);
			handleSetValue		= new Common.IntDelegate(this.SetValue);
			handleSetLogValue	= new Common.VoidStringDelegate(this.SetLogValue);
		}

		//***********************************************************************
		#endregion
		//***********************************************************************

		//***********************************************************************
		#region Dispose

		//***********************************************************************
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//***********************************************************************
		#endregion
		//***********************************************************************

		//***********************************************************************
		#region Constructor code

		//***********************************************************************
		private void InitializeComponent()
		{
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.buttonChancel = new System.Windows.Forms.Button();
            this.label = new System.Windows.Forms.Label();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(13, 254);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(411, 14);
            this.progressBar.TabIndex = 0;
            // 
            // buttonChancel
            // 
            this.buttonChancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonChancel.Location = new System.Drawing.Point(350, 279);
            this.buttonChancel.Name = "buttonChancel";
            this.buttonChancel.TabIndex = 1;
            this.buttonChancel.Text = "Cancel";
            this.buttonChancel.Click += new System.EventHandler(this.buttonChancel_Click);
            // 
            // label
            // 
            this.label.Location = new System.Drawing.Point(12, 232);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(403, 28);
            this.label.TabIndex = 2;
            this.label.Text = "Progress...";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(13, 14);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(412, 214);
            this.textBoxLog.TabIndex = 9;
            this.textBoxLog.Text = "";
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 289);
            this.statusBar.Name = "statusBar";
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(439, 22);
            this.statusBar.TabIndex = 11;
            this.statusBar.Visible = false;
            // 
            // ProgressDlg
            // 
            this.AcceptButton = this.buttonChancel;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(439, 311);
            this.Controls.Add(this.buttonChancel);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.label);
            this.Name = "ProgressDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.Load += new System.EventHandler(this.ProgressDlg_Load);
            this.ResumeLayout(false);

		}

		//***********************************************************************
		#endregion
		//***********************************************************************

		//***********************************************************************
		#region Events processing

		//***********************************************************************
		private void buttonChancel_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel, so a click also ends ShowDialog in every
			// branch; Enter triggers it too, because it is the AcceptButton.
			if (EmailEngine.RunThread != null)
			{
				// Stop mailing execution thread:
				if (EmailEngine.RunThread.IsAlive)
				{
					// Abort stops the worker by raising ThreadAbortException inside it.
					EmailEngine.RunThread.Abort();
				}
				else
				{
					this.Hide();
				}
			}
			else
			{
				this.Hide();
			}
		}


		//***********************************************************************
		#endregion
		//***********************************************************************

		//***********************************************************************
		#region Open / Close / Start

		//***********************************************************************
		public void Start(ThreadStart threadStart, string threadName)
		{
			this.threadStart = threadStart;
			this.threadName = threadName;
			// ShowDialog blocks here until the dialog closes, and the worker starts from Load once
			// the form is created.
			this.ShowDialog(m.MainForm);
		}

		//***********************************************************************
		private void ProgressDlg_Load(object sender, System.EventArgs e)
		{
			// The new thread replaces any earlier one in the shared EmailEngine.RunThread, which
			// the Cancel button checks.
			EmailEngine.RunThread = new Thread(this.threadStart);
			EmailEngine.RunThread.Name = this.threadName;
			// As a background thread, it does not keep the process alive after the foreground
			// threads exit.
			EmailEngine.RunThread.IsBackground = true;
			EmailEngine.RunThread.Start();
		}

		//***********************************************************************
		#endregion
		//***********************************************************************

		//***********************************************************************
		#region ThreadSafe mehtods

		//***********************************************************************
		public void ThreadSafeLogValue(string value)
		{
			try
			{
				// Without a main form, the update is dropped silently.
				if (m.MainForm != null)
				{
					// Invoke runs SetLogValue on the thread that owns the main form and blocks the
					// worker until it returns.
					m.MainForm.Invoke(
						this.handleSetLogValue,
						new object[]{value});
				}
			}
			catch (Exception e)
			{
				Common.ExMgr.Alert(e);
			}
		}

		//***********************************************************************
		public void SetLogValue(string value)
		{
			try
			{
				// The whole log text is replaced rather than appended to, so callers pass the full
				// log each time.
				this.textBoxLog.Text = value;
			}
			catch
			{
			}
		}

		//***********************************************************************
		public void ThreadSafeValue(int value)
		{
			// Errors inside SetValue never reach this catch, because SetValue swallows them; only
			// Invoke failures are reported here.
			try
			{
				if (m.MainForm != null)
				{
					m.MainForm.Invoke(
						this.handleSetValue,
						new object[]{value});
				}
			}
			catch (Exception e)
			{
				Common.ExMgr.Alert(e);
			}
		}

		//***********************************************************************
		public void SetValue(int value)
		{
			try
			{
				// A value outside Minimum..Maximum throws and is swallowed, leaving the bar
				// unchanged. With Maximum 100, setting 150 does nothing, so set Maximum before
				// Value.
				this.progressBar.Value = value;
			}
			catch
			{
			}
		}

		//***********************************************************************
		public void ThreadSafeMaximum(int maximum)
		{
			try
			{
				if (m.MainForm != null)
				{
					m.MainForm.Invoke(
						this.handleSetMaximum,
						new object[]{maximum});
				}
			}
			catch (Exception e)
			{
				Common.ExMgr.Alert(e);
			}
		}

		//***********************************************************************
		public void SetMaximum(int maximum)
		{
			try
			{
				// If Maximum drops below the current Value, the ProgressBar lowers Value to match.
				this.progressBar.Maximum = maximum;
			}
			catch
			{
			}
		}

		//***********************************************************************
		public void ThreadSafeMinimum(int minimum)
		{
			try
			{
				if (m.MainForm != null)
				{
					m.MainForm.Invoke(
						this.handleSetMinimum,
						new object[]{minimum});
				}
			}
			catch (Exception e)
			{
				Common.ExMgr.Alert(e);
			}
		}

		//***********************************************************************
		public void SetMinimum(int minimum)
		{
			try
			{
				// A negative Minimum throws and is swallowed here, and a Minimum above Maximum
				// raises Maximum to match.
				this.progressBar.Minimum = minimum;
			}
			catch
			{
			}
		}

		//***********************************************************************
		#endregion
		//***********************************************************************
	}
}
