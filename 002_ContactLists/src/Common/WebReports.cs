using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Common
{
	/// <summary>
	/// Sends bug reports to the vendor's web site. Each report waits under the program's registry
	/// key (subkey Reports) until the site has taken it, so the reports an earlier run could not
	/// send go out at the next start.
	/// </summary>
	public class WebReports
	{
		static string hkey;
		static Registration registration;
		static object sendLock = new object();

		/// <summary>
		/// Called once at start: from now on reports are kept and sent; the waiting ones go out.
		/// </summary>
		public static void StartSendReports(string hkey, Registration registration)
		{
			WebReports.hkey = hkey;
			WebReports.registration = registration;
			ThreadPool.QueueUserWorkItem(new WaitCallback(SendReports));
		}

		/// <summary>
		/// Keeps a report of the failure and sends it in the background. Before StartSendReports
		/// nothing is kept.
		/// </summary>
		public static void SendWebBugReport(Exception e)
		{
			if (hkey == null)
			{
				return;
			}

			string report = string.Format("Product: {0} {1}\r\nProduct key: {2}\r\nOS: {3}\r\nDate: {4}\r\n\r\n{5}",
				Application.ProductName, Application.ProductVersion, registration.ProductKey, Environment.OSVersion, DateTime.Now, e);
			lock (sendLock)
			{
				RegistryKey key = Registry.LocalMachine.CreateSubKey(hkey + "\\Reports");
				key.SetValue(Guid.NewGuid().ToString("N"), report);
				key.Close();
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(SendReports));
		}

		/// <summary>
		/// Sends every waiting report and drops the ones sent. Errors are not reported again: a
		/// report that fails waits for the next try.
		/// </summary>
		static void SendReports(object state)
		{
			try
			{
				lock (sendLock)
				{
					RegistryKey key = Registry.LocalMachine.CreateSubKey(hkey + "\\Reports");
					foreach (string name in key.GetValueNames())
					{
						VendorWeb.ReportsServer.Send(Convert.ToString(key.GetValue(name)));
						key.DeleteValue(name);
					}
					key.Close();
				}
			}
			catch
			{
				// Reporting this failure would only queue another report.
			}
		}
	}
}
