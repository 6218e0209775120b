using System.Collections;
using System.Text;
using System;

namespace Network.SMTP
{
    public partial class RelayMailer
    {
        public void Start() { throw new NotImplementedException(); }
        public void Stop() { throw new NotImplementedException(); }
        public void Setup(SMTPSettings settings) { throw new NotImplementedException(); }
        public void AddTask(SMTPTask task) { throw new NotImplementedException(); }
        public event SMTPTaskEvent MessageSent;
    }
}
