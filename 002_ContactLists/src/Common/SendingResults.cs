using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class SendingResults
    {
        public int Count { get; }
        public SendingResult this[int index] { get { throw new NotImplementedException(); } }
    }
}
