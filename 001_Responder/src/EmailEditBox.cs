using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class EmailEditBox : UserControl
    {
        public void Open(AutoresponderMessage message, bool flag) { throw new NotImplementedException(); }
        public bool Save() { throw new NotImplementedException(); }
    }
}
