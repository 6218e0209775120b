using System;

namespace Common
{
	public class str
	{
		/// <summary>
		/// Whether text contains part, ignoring case.
		/// </summary>
		public static bool con(string text, string part)
		{
			return text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
