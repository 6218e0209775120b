using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public delegate void delegateSendBugReport(string message, string description);  // binds to m.SendBugReport(string,string), the overload nothing else calls
}
