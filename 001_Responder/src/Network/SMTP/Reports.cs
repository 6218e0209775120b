using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class Reports
    {
        public static void SendBugReport(string tempFolder, string logFile, string settingsFile) { throw new NotImplementedException(); }
        public static void SendBugReport(string tempFolder, string logFile, string settingsFile, string errorFile) { throw new NotImplementedException(); }
    }
}
