/*
 * Event data that carries one read-only error message string.
 */
using System;

namespace DataConversion
{
	public class ErrorArgs : EventArgs
	{
		public readonly string Message;

		public ErrorArgs(string message)
		{
			Message = message;
		}
	}
}
