namespace DataConversion
{
    /// <summary>
    /// How a text file holds its rows: one a line, fields between separators, a field optionally
    /// between qualifiers, the first line optionally naming the fields. A new format is the one
    /// the text wizards show first: ';' between fields, '"' as qualifier when one is used.
    /// </summary>
    public class TextFormat
    {
        public char FieldSeparator = ';';
        public bool FixedWidth;
        public bool HaveTextQualifier;
        public char TextQualifier = '"';
        public bool IncludeFieldName;
        public int ColumnsCount;
        public int Width;
    }
}
