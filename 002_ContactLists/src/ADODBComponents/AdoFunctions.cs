using System;

namespace ADODBComponents
{
    public partial class AdoFunctions
    {
        public static Type ConvertADOTypeToSystem(ADODB.DataTypeEnum type) { throw new NotImplementedException(); }
    }
}
