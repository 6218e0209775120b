using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class EmailTools
    {
        public partial class Recipient { public string Email; public string Name; }
        public static Regex regexFindEmail;
        public static ArrayList FindEmails(string text) { throw new NotImplementedException(); }
        public static string GetEmail(string address) { throw new NotImplementedException(); }
        public static string GetDomain(string address) { throw new NotImplementedException(); }
        public static Recipient GetEmailAndName(string address) { throw new NotImplementedException(); }
        public static bool ValidateEmail(string email, out string validEmail) { throw new NotImplementedException(); }
    }
}
