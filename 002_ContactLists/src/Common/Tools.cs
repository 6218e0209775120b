using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Common
{
	public class Tools
	{
		/// <summary>
		/// Closes an ADO recordset or connection that is open.
		/// </summary>
		public static void Close(object comObject)
		{
			if (comObject is ADODB.Recordset)
			{
				ADODB.Recordset rs = (ADODB.Recordset) comObject;
				if (rs.State == (int) ADODB.ObjectStateEnum.adStateOpen) rs.Close();
			}
			else if (comObject is ADODB.Connection)
			{
				ADODB.Connection cn = (ADODB.Connection) comObject;
				if (cn.State == (int) ADODB.ObjectStateEnum.adStateOpen) cn.Close();
			}
		}

		public static void GarbageCollect()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Opens a document, folder, web page or mailto: link with the program the system has for it.
		/// Mono on Linux does not find that program for an address itself: there it is xdg-open.
		/// </summary>
		public static void ShellExecute(string command)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				Process.Start("xdg-open", "\"" + command + "\"");
			}
			else
			{
				Process.Start(command);
			}
		}

		public static string GetOSVersion()
		{
			return Environment.OSVersion.ToString();
		}

		public static string GetIEVersion()
		{
			return GetLocalMachineValue(@"SOFTWARE\Microsoft\Internet Explorer", "Version");
		}

		public static string GetMDACVersion()
		{
			return GetLocalMachineValue(@"SOFTWARE\Microsoft\DataAccess", "FullInstallVer");
		}

		public static string GetMicrosoftJetVersion()
		{
			string fileName = Path.Combine(Environment.SystemDirectory, "msjet40.dll");
			return File.Exists(fileName) ? FileVersionInfo.GetVersionInfo(fileName).FileVersion : "";
		}

		private static string GetLocalMachineValue(string keyName, string valueName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
			{
				return key == null ? "" : Convert.ToString(key.GetValue(valueName, ""));
			}
		}
	}
}
