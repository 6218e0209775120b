// Stands in for the vendor's web end that takes bug reports: it keeps each report as a text file in Folder.
using System;
using System.IO;

namespace VendorWeb
{
	public static class ReportsServer
	{
		public static string Folder = Path.Combine(Path.GetTempPath(), "VendorWeb");

		public static void Send(string report)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".txt"), report);
		}
	}
}
