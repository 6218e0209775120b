using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.LookAndFeel
{
    public partial class DefaultLookAndFeel : Component
    {
        public UserLookAndFeel LookAndFeel { get; }
    }
}
