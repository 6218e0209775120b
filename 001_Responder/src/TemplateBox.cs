using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class TemplateBox : UserControl
    {
        public IExplorerBox explorerBox;
        public void Bind(Templates templates, bool flag) { throw new NotImplementedException(); }
    }
}
