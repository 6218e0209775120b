using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    /// <summary>
    /// Where rows are read from or written to: a file (Name) of a format, with, for a text file,
    /// its TextFormat, and for a database the query that gives the rows. ColumnsMapping names,
    /// for each field of a contact, the source's column that fills it.
    /// </summary>
    public partial class DataSource
    {
        public DataSource() { }

        public DataSource(DataSourceFormat format, string name)
        {
            dsFormat = format;
            Name = name;
        }

        public string Name;
        public DataSourceFormat dsFormat;
        public TextFormat txtFormat;
        public Hashtable ColumnsMapping = new Hashtable();
        public string CommandText;
        public string ConnectionString;
        public string TableName;
        public string ListName;
        public bool MoreLists;
        public List<string> GetFields() { throw new NotImplementedException(); }
    }
}
