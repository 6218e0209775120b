using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class EmailBox : UserControl
    {
        public IExplorerBox iExplorerBox;
    }
}
