using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class Tools
    {
        public static void Close(object comObject) { throw new NotImplementedException(); }
        public static void GarbageCollect() { throw new NotImplementedException(); }
        /// <summary>
        /// Hands a file, web address or mailto: address to the system's opener. Mono on Linux has
        /// none of its own for addresses, so there it is xdg-open.
        /// </summary>
        public static void ShellExecute(string command)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", "\"" + command + "\"");
            }
            else
            {
                System.Diagnostics.Process.Start(command);
            }
        }
        public static string GetOSVersion() { throw new NotImplementedException(); }
        public static string GetIEVersion() { throw new NotImplementedException(); }
        public static string GetMDACVersion() { throw new NotImplementedException(); }
        public static string GetMicrosoftJetVersion() { throw new NotImplementedException(); }
    }
}
