using System;

namespace DataConversion
{
	public class DataConvertionException : Exception
	{
		public readonly int Code;

		public DataConvertionException(int code, string source, string message) : base(message)
		{
			Code = code;
			Source = source;
		}
	}
}
