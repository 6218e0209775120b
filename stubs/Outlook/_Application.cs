using System;
using System.Runtime.InteropServices;

namespace Outlook
{
    public interface _Application
    {
        NameSpace Session { get; }
        void Quit();
    }
}
