using System.Collections;
using System.Text;
using System;

namespace Network.POP3
{
    public partial class POP3Engine
    {
        public enum RetrieveMessageStatus { Success, MessageTooBig }
        public POP3Engine(string user, string password, string host, int port, bool useSSL) { }
        public ArrayList Messages;
        public POP3Reply Pop3Reply;
        public RetrieveMessageStatus RetrieveMessage(int id, ref string message) { throw new NotImplementedException(); }
        public bool Signin() { throw new NotImplementedException(); }
        public int GetEmailSize(int id) { throw new NotImplementedException(); }
        public void DeleteMessage(int id) { throw new NotImplementedException(); }
        public void Quit() { throw new NotImplementedException(); }
    }
}
