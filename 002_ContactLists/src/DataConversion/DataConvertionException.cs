using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class DataConvertionException : Exception
    {
        public DataConvertionException(int code, string source, string message) { }
    }
}
