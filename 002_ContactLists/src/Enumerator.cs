using System.Collections;
using System.Text;
using System;
using Common;

namespace ContactLists
{
    /// <summary>
    /// The rows of an open data source, one after another, each as its fields by column name. A
    /// text file's columns are named by its first line when the format says so (a name met twice
    /// becomes "Field" and its position), else Column0, Column1, ...; a short line gets the
    /// missing fields empty.
    /// </summary>
    public partial class Enumerator : IEnumerator
    {
        private DataConversion.TextFormat format;
        private System.IO.StreamReader reader;
        private ArrayList names = new ArrayList();
        private ADODB.Recordset rs;
        private bool started;
        private MemFields current;

        public Enumerator(DataConversion.DataSource source, System.IO.StreamReader reader)
        {
            this.reader = reader;
            format = source.txtFormat == null ? new DataConversion.TextFormat() : source.txtFormat;
            if (!format.IncludeFieldName)
                return;
            string[] header = ReadLine();
            for (int i = 0; header != null && i < header.Length; i++)
            {
                names.Add(names.Contains(header[i]) ? "Field" + i : header[i]);
            }
        }

        public Enumerator(DataConversion.DataSource source, Excel.Worksheet worksheet) { }
        public Enumerator(DataConversion.DataSource source, WABHelper.WABAccess wab) { }

        public Enumerator(DataConversion.DataSource source, ADODB.Recordset rs)
        {
            this.rs = rs;
        }

        public object Current { get { return current; } }

        public bool MoveNext()
        {
            if (rs != null)
            {
                if (started)
                    rs.MoveNext();
                started = true;
                current = rs.EOF ? null : new MemFields(rs.Fields);
                return current != null;
            }
            if (reader == null)
                throw new NotImplementedException();
            string[] values = ReadLine();
            if (values == null)
                return false;
            current = new MemFields();
            for (int i = 0; i < Math.Max(values.Length, Math.Max(names.Count, format.ColumnsCount)); i++)
            {
                current.Add(i < names.Count ? (string)names[i] : "Column" + i, i < values.Length ? values[i] : "");
            }
            return true;
        }

        public void Reset() { throw new NotImplementedException(); }

        /// <summary>
        /// The fields of the next line that is not empty, the qualifiers taken off; a separator
        /// between qualifiers is part of the field. Null at the end of the file.
        /// </summary>
        private string[] ReadLine()
        {
            string line = reader.ReadLine();
            while (line != null && line.Length == 0)
                line = reader.ReadLine();
            if (line == null)
                return null;
            ArrayList fields = new ArrayList();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (format.HaveTextQualifier && c == format.TextQualifier)
                    quoted = !quoted;
                else if (c == format.FieldSeparator && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return (string[])fields.ToArray(typeof(string));
        }
    }
}
