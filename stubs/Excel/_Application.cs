using System;
using System.Runtime.InteropServices;

namespace Excel
{
    public interface _Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }
}
