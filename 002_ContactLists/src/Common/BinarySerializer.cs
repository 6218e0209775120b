using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class BinarySerializer
    {
        public static void Serialize(string fileName, object obj) { throw new NotImplementedException(); }
        public static object Deserialize(string fileName) { throw new NotImplementedException(); }
    }
}
