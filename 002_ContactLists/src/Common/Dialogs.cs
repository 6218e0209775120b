using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Dialogs
    {
        public static DialogResult Confirm(string text) { throw new NotImplementedException(); }
        public static DialogResult Question(string text) { throw new NotImplementedException(); }
        public static void Error(string text) { throw new NotImplementedException(); }
        public static void Warning(string text) { throw new NotImplementedException(); }
        public static void Information(string text) { throw new NotImplementedException(); }
        public static void FileNotExist(string fileName) { throw new NotImplementedException(); }
        public static string SelectFile(string filter) { throw new NotImplementedException(); }
        public static string SelectFileForSave(string filter, string title) { throw new NotImplementedException(); }
        public static void ThreadSafeError(Control owner, string text) { throw new NotImplementedException(); }
        public static void ThreadSafeWarning(Control owner, string text) { throw new NotImplementedException(); }
        public static void ThreadSafeInformation(Control owner, string text) { throw new NotImplementedException(); }
    }
}
