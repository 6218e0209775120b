using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class SchedulerTaskBox : UserControl
    {
        public void Bind(SchedulerTask task) { throw new NotImplementedException(); }
        public void Save() { throw new NotImplementedException(); }
    }
}
