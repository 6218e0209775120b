using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class SubscriptionFromBox : UserControl
    {
        public enum UnsubscriptionTypeEnum { Global, Campaign, Lists }
        public UnsubscriptionTypeEnum UnsubscriptionType { get; }
        public string UnsubscriptionValue { get; }
        public void Open() { throw new NotImplementedException(); }
    }
}
