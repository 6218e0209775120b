using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public class ApplicationClass : Application
    {
        public virtual NameSpace Session { get; }
        public virtual void Quit() { throw new NotImplementedException(); }
    }
}
