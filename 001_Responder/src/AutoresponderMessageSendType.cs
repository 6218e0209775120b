using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public enum AutoresponderMessageSendType { Once, HoldQueue }
}
