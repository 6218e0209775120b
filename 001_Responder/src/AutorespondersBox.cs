using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class AutorespondersBox : UserControl
    {
        public AutoresponderType AutoresponderMode;
        public AutoresponderBox autoresponderBox;
        public void Bind(Autoresponders autoresponders, MainForm mainForm) { throw new NotImplementedException(); }
        public void StartWizard() { throw new NotImplementedException(); }
    }
}
