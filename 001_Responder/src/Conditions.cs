using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class Conditions
    {
        public bool CheckUp(Email email) { throw new NotImplementedException(); }
    }
}
