// Stands in for ADO's DataTypeEnum: the column and parameter types the code names or reads.
using System;

namespace ADODB
{
	public enum DataTypeEnum { adInteger=3, adDouble=5, adDate=7, adBoolean=11, adBigInt=20, adChar=129, adVarWChar=202, adLongVarBinary=205 }
}
