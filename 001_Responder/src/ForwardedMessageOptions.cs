using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class ForwardedMessageOptions
    {
        public OverrideField From;
        public OverrideField ReplyTo;
        public OverrideField To;
        public OverrideField Subject;
        public OverrideField ReturnPath;
        public bool SignMessage;
        public bool ConvertMessage;
        public bool StripAttachments;
        public bool AddHeader;
        public bool AddFooter;
        public string HeaderText;
        public bool HeaderHtml;
        public string FooterText;
        public bool FooterHtml;
    }
}
