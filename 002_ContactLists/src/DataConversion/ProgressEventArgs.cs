using System;

namespace DataConversion
{
	/// <summary>
	/// Counter is the number of rows done since the last Progress.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public readonly int Counter;

		public ProgressEventArgs(int counter)
		{
			Counter = counter;
		}
	}
}
