using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class TextFormat
    {
        public char FieldSeparator;
        public bool FixedWidth;
        public bool HaveTextQualifier;
        public char TextQualifier;
        public bool IncludeFieldName;
        public int ColumnsCount;
        public int Width;
    }
}
