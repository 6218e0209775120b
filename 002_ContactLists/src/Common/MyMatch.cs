using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class MyMatch
    {
        public MyMatch(string start, string end) { }
        public string Match(string text) { throw new NotImplementedException(); }
        public string NextMatch() { throw new NotImplementedException(); }
        public bool Success { get; }
    }
}
