using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class DataSource
    {
        public DataSource() { }
        public DataSource(DataSourceFormat format, string name) { }
        public string Name;
        public DataSourceFormat dsFormat;
        public TextFormat txtFormat;
        public Hashtable ColumnsMapping;
        public string CommandText;
        public string ConnectionString;
        public string TableName;
        public string ListName;
        public bool MoreLists;
        public List<string> GetFields() { throw new NotImplementedException(); }
    }
}
