using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	// What the tests of several areas use: the seed databases the build makes, a form's controls by name, the message
	// boxes a step shows and the dialogs it is driven through.
	static class TestTools
	{
		// Under the test host, Application.StartupPath is the host's folder, not the build output where the program finds
		// the seed databases.
		public static string Seed(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static void Click(Control form, string name)
		{
			Find<Button>(form, name).PerformClick();
		}

		// Fills a text box, or sets a number box.
		public static void Type(Control form, string name, object value)
		{
			Control control = Find<Control>(form, name);
			if (control is NumericUpDown)
				((NumericUpDown)control).Value = Convert.ToDecimal(value);
			else
				control.Text = (string)value;
		}

		// Runs show while a timer acts once on the dialog of type T and closes each message box, keeping its text; a
		// dialog left open after a message is cancelled.
		public static string Answer<T>(Action<T> act, Action show) where T : Form
		{
			string message = null;
			bool acted = false;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.GetType().Name == "MessageBoxForm")
					{
						message = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
						open.Close();
						return;
					}
					if (open is T && open.Visible && act != null && (!acted || message != null))
					{
						// Acting outside the timer's handler lets the timer close a message box that the action shows.
						if (acted) open.Close();
						else open.BeginInvoke(new MethodInvoker(delegate { act((T)open); }));
						acted = true;
						return;
					}
				}
			};
			timer.Start();
			show();
			timer.Dispose();
			return message;
		}

		// Runs start, which shows dialogs; each step acts on the dialog shown at its turn (one step a tick).
		public static void Drive(MethodInvoker start, params Action<Form>[] steps)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
			Timer timer = new Timer { Interval = 150 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (form != null && queue.Count > 0)
					queue.Dequeue()(form);
			};
			timer.Start();
			start();
			timer.Stop();
			timer.Dispose();
			Assert.Empty(queue);
		}
	}
}
