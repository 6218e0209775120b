using System;
using System.Collections;
using System.Threading;

namespace Network.SMTP
{
	/// <summary>
	/// Sends queued tasks on up to ThreadsCount background threads and raises MessageSent, on
	/// the sending thread, when each is done, whatever the server replied.
	/// </summary>
	public class RelayMailer
	{
		public event SMTPTaskEvent MessageSent;

		private SMTPSettings settings = new SMTPSettings();
		private Queue tasks = new Queue();
		private int threadsCount;
		private bool started;

		/// <summary>
		/// Tasks added before Start wait until then.
		/// </summary>
		public void Start()
		{
			lock (tasks)
			{
				started = true;
				StartThreads();
			}
		}

		/// <summary>
		/// Waits for the sends under way to finish; the tasks still queued stay unsent.
		/// </summary>
		public void Stop()
		{
			lock (tasks)
			{
				started = false;
			}
			Wait();
		}

		/// <summary>
		/// Returns when no thread sends any more: every task queued is sent and its MessageSent
		/// handled, or, after Stop, the sends under way are.
		/// </summary>
		public void Wait()
		{
			lock (tasks)
			{
				while (threadsCount > 0)
					Monitor.Wait(tasks);
			}
		}

		public void Setup(SMTPSettings settings)
		{
			this.settings = settings;
		}

		public void AddTask(SMTPTask task)
		{
			lock (tasks)
			{
				tasks.Enqueue(task);
				StartThreads();
			}
		}

		private void StartThreads()
		{
			while (started && threadsCount < Math.Max(1, settings.ThreadsCount) && threadsCount < tasks.Count)
			{
				threadsCount++;
				Thread thread = new Thread(new ThreadStart(Run));
				thread.Name = "SMTP";
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void Run()
		{
			while (true)
			{
				SMTPTask task;
				lock (tasks)
				{
					if (!started || tasks.Count == 0)
					{
						threadsCount--;
						Monitor.PulseAll(tasks);
						return;
					}
					task = (SMTPTask)tasks.Dequeue();
				}

				Sender.Send(settings, task);
				try
				{
					if (MessageSent != null)
						MessageSent(task);
				}
				catch (Exception e)
				{
					Common.ExMgr.Alert(e);
				}
			}
		}
	}
}
