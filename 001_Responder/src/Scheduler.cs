using System;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Runs Load &amp; Process every Interval minutes while Enabled. Start is called on the UI
	/// thread, so the timer fires there, where the progress dialog is opened.
	/// </summary>
	public class Scheduler
	{
		public bool Enabled;
		public int Interval = 10;

		private Timer timer;

		/// <summary>
		/// Applies the current Enabled and Interval; calling it again after a change restarts the
		/// timer with the new values.
		/// </summary>
		public void Start()
		{
			if (timer == null)
			{
				timer = new Timer();
				timer.Tick += new EventHandler(timer_Tick);
			}
			timer.Stop();
			if (Enabled && Interval > 0)
			{
				timer.Interval = Interval * 60000;
				timer.Start();
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			m.EmailEngine.StartLoadAndProcess();
		}
	}
}
