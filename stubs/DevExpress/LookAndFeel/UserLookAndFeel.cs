using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; }
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get; set; }
        public string SkinName { get; set; }
        public string ActiveSkinName { get; }
    }
}
