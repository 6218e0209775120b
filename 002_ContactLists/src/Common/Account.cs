using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    [Serializable]
    public partial class Account
    {
        public string Name;
        public string User;
        public string Password;
        public string Host;
        public int Port;
        public bool UseSSL;
        public bool Checked;
        public bool LeaveMessagesOnServer;
    }
}
