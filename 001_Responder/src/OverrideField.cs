using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class OverrideField
    {
        public bool Override;
        public string Text;
    }
}
