using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder.Properties
{
    // generated from the missing Properties/Resources.resx of the Responder project
    internal partial class Resources
    {
        internal static System.Drawing.Bitmap Email { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap EmailCampaign { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap Settings { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap Skins { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap Template { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap help { get { throw new NotImplementedException(); } }
        internal static System.Drawing.Bitmap log { get { throw new NotImplementedException(); } }
    }
}
