namespace Common
{
	public class sql
	{
		/// <summary>
		/// The text of an SQL string literal: quotes doubled.
		/// </summary>
		public static string str(string value)
		{
			return value.Replace("'", "''");
		}
	}
}
