using System.Collections;
using System.Text;
using System;

namespace Network.POP3
{
    public partial class POP3Reply
    {
        public string Message;
    }
}
