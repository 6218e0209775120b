using System;
using System.IO;
using System.Windows.Forms;

namespace Tests
{
	// What the tests of several areas use: the seed databases the build makes, and a form's controls by name.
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
	}
}
