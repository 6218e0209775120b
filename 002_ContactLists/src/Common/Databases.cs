using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Databases
    {
        public static Databases Deserialize(string fileName) { throw new NotImplementedException(); }
        public int Count { get; }
        public Database this[int index] { get { throw new NotImplementedException(); } }
        public Database this[string name] { get { throw new NotImplementedException(); } }
    }
}
