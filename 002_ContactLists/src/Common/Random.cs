using System;

namespace Common
{
	public class Random
	{
		/// <summary>
		/// A new unique string of 32 hexadecimal digits.
		/// </summary>
		public static string GetRandomString()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
