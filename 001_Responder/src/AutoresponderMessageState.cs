using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public enum AutoresponderMessageState { New, Sending, Stopped, Sent }
}
