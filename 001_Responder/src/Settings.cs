using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class Settings
    {
        public static Settings Load(string fileName) { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
        public Network.SMTP.SMTPSettings SMTPSettings;
        public DateTime LastCompact;
        public bool DeleteScriptFromHtml;
        public bool LoadResourcesIntoMessage;
        public int MessagesProcessedCount;
        public int NextAttemptMinutes;
        public int UnsendableMessagesExpireDays;
        public Scheduler Scheduler;
        public bool ShowWizardWhenStartApp;
        public string SkinName;
        public bool TrackEnabled;
        public bool TrackUseUserDomain;
        public string TrackUserDomain;
    }
}
