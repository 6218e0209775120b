using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    [Serializable]
    public partial class Accounts
    {
        public int Count { get; }
        public Account this[int index] { get { throw new NotImplementedException(); } }
    }
}
