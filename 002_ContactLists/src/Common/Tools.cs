using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Tools
    {
        public static void Close(object comObject) { throw new NotImplementedException(); }
        public static void GarbageCollect() { throw new NotImplementedException(); }
        public static void ShellExecute(string command) { throw new NotImplementedException(); }
        public static string GetOSVersion() { throw new NotImplementedException(); }
        public static string GetIEVersion() { throw new NotImplementedException(); }
        public static string GetMDACVersion() { throw new NotImplementedException(); }
        public static string GetMicrosoftJetVersion() { throw new NotImplementedException(); }
    }
}
