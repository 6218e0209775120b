using System.Windows.Forms;
using System;

namespace AxSHDocVw
{
    public partial class AxWebBrowser : AxHost
    {
        public AxWebBrowser() : base("8856f961-340a-11d0-a96b-00c04fd705a2") { throw new NotImplementedException(); }
        public virtual void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) { throw new NotImplementedException(); }
    }
}
