using System.Collections;
using System.Text;
using System;

namespace Network.POP3
{
    public partial class MessageInfo
    {
        public int ID;
        public string SUID;
    }
}
