/*
 * Event data giving the minimum and maximum of a progress range, fixed at construction.
 */
using System;

namespace DataConversion
{
	public class InitProgressEventArgs : EventArgs
	{
		public readonly int Min;
		public readonly int Max;

		public InitProgressEventArgs(int min, int max)
		{
			Min = min;
			Max = max;
		}
	}
}
