using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Registration
    {
        public Registration(string site, string productCode, string productName, string hkey) { }
        public bool Registered { get; }
        public bool IsTrial { get; }
        public string ProductKey { get; }
    }
}
