using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public class ApplicationClass : Application
    {
        public virtual Workbooks Workbooks { get; }
        public virtual void Quit() { throw new NotImplementedException(); }
    }
}
