using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public delegate void DelegateCampaignMessageStateChanged(AutoresponderMessage message);
}
