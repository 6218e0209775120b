using System;
using ADODB;

namespace ADODBComponents
{
	public class AdoFunctions
	{
		/// <summary>
		/// The .NET type that holds values of an ADO column type, e.g. for a DataTable column; text for any other.
		/// </summary>
		public static Type ConvertADOTypeToSystem(DataTypeEnum type)
		{
			switch (type)
			{
				case DataTypeEnum.adInteger: return typeof(int);
				case DataTypeEnum.adBigInt: return typeof(long);
				case DataTypeEnum.adDouble: return typeof(double);
				case DataTypeEnum.adDate: return typeof(DateTime);
				case DataTypeEnum.adBoolean: return typeof(bool);
				case DataTypeEnum.adLongVarBinary: return typeof(byte[]);
				default: return typeof(string);
			}
		}
	}
}
