using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class TextFile
    {
        public static void SaveToFile(string fileName, string text) { throw new NotImplementedException(); }
        public static string ReadFromFile(string fileName) { throw new NotImplementedException(); }
    }
}
