using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class Condition
    {
        public ConditionType Type;
        public string field;
        public string word;
    }
}
