using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Database
    {
        public ADODB.Connection cn;
        public string cnstring;
        public string DatabaseName;
        public DataConversion.DataSourceFormat DataProvider;
        public string[] GetTableNames() { throw new NotImplementedException(); }
    }
}
