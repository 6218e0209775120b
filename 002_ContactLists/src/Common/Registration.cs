using System;
using Microsoft.Win32;

namespace Common
{
	/// <summary>
	/// The registration stored under the program's registry key. A stored key counts only when the
	/// vendor's licence server confirms it; otherwise the copy runs unregistered, as a trial.
	/// </summary>
	public class Registration
	{
		private string site;
		private string productCode;
		public string ProductName;
		private string hkey;
		private string productKey = "";
		private bool registered;

		public Registration(string site, string productCode, string productName, string hkey)
		{
			this.site = site;
			this.productCode = productCode;
			this.ProductName = productName;
			this.hkey = hkey;

			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(hkey);
				if (key != null)
				{
					productKey = Convert.ToString(key.GetValue("ProductKey"));
					key.Close();
				}
				registered = productKey.Length > 0 && VendorWeb.LicenceServer.Check(site, productCode, productKey);
			}
			catch (Exception e)
			{
				ExMgr.Alert(e);
			}
		}

		public bool Registered
		{
			get { return registered; }
		}

		public bool IsTrial
		{
			get { return !registered; }
		}

		public string ProductKey
		{
			get { return productKey; }
		}

		/// <summary>
		/// Sends the key to the licence server. Only a key it accepts is stored, with the date.
		/// </summary>
		public bool Register(string key)
		{
			if (!VendorWeb.LicenceServer.Check(site, productCode, key))
			{
				return false;
			}

			RegistryKey regKey = Registry.LocalMachine.CreateSubKey(hkey);
			regKey.SetValue("ProductKey", key);
			regKey.SetValue("RegDate", DateTime.Now.ToShortDateString());
			regKey.Close();
			productKey = key;
			registered = true;
			return true;
		}
	}
}
