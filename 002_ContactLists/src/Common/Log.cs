using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Log
    {
        public Log(ADODB.Connection cn, string tableName) { }
        public void Clear(TimeSpan age) { throw new NotImplementedException(); }
        public void ThreadSafeAdd(string source, string action, string text) { throw new NotImplementedException(); }
    }
}
