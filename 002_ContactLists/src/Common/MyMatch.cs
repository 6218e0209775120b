using System;

namespace Common
{
	/// <summary>
	/// Finds, one after another, the pieces of a text that begin with start and end with end; each
	/// piece is returned with both. Success tells whether the last Match or NextMatch found one.
	/// </summary>
	public class MyMatch
	{
		private string start;
		private string end;
		private string text;
		private int position;
		public bool Success;

		public MyMatch(string start, string end)
		{
			this.start = start;
			this.end = end;
		}

		public string Match(string text)
		{
			this.text = text;
			position = 0;
			return NextMatch();
		}

		public string NextMatch()
		{
			Success = false;
			int first = text.IndexOf(start, position, StringComparison.Ordinal);
			if (first < 0) return null;
			int last = text.IndexOf(end, first + start.Length, StringComparison.Ordinal);
			if (last < 0) return null;
			position = last + end.Length;
			Success = true;
			return text.Substring(first, position - first);
		}
	}
}
