using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class Recipient
    {
        public int ID;
        public string Email;
        public string Name;
        public string ListName;
        public string SubscriptionStatus;
        public int StatusCode;
        public string SMTPServerReply;
        public string SMTPServer;
        public string Comments;
        public string URL;
        public string File;
        public Common.MemFields Fields;
    }
}
