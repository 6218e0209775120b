using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class ExMgr
    {
        public static delegateSendWebBugReport handlerSendAlertReport;
        public static delegateSendWebBugReport handlerSendErrorReport;
        public static event delegateWriteToLog handlerWriteToLog;
        public static void Alert(Exception e) { throw new NotImplementedException(); }
        public static void Error(Exception e) { throw new NotImplementedException(); }
        public static void Error(string message, Exception e) { throw new NotImplementedException(); }
        public static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) { throw new NotImplementedException(); }
        public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) { throw new NotImplementedException(); }
    }
}
