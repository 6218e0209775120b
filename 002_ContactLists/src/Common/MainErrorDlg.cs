using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class MainErrorDlg : Form
    {
        public delegateSendBugReport handlerSendBugReport;
        public delegateSendWebBugReport handlerSendWebBugReport;
        public void Open(Exception e) { throw new NotImplementedException(); }
    }
}
