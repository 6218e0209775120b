/*
 * An exception that carries a message and sets Source from its constructor argument.
 */
using System;

namespace DataConversion
{
	public class DataConvertionException : Exception
	{
		public DataConvertionException(int code, string source, string message) : base(message)
		{
			Source = source;
		}
	}
}
