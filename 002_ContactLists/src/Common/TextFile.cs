/*
 * Static helpers that write or read a whole text file through File.
 */
using System.IO;

namespace Common
{
	public class TextFile
	{
		public static void SaveToFile(string fileName, string text)
		{
			File.WriteAllText(fileName, text);
		}

		public static string ReadFromFile(string fileName)
		{
			return File.ReadAllText(fileName);
		}
	}
}
