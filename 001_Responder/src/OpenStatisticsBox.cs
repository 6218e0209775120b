using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    public partial class OpenStatisticsBox : UserControl
    {
        public DataTable Table;
        public void Bind(int messageID, string kind) { throw new NotImplementedException(); }
    }
}
