using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.Skins
{
    public partial class SkinContainer
    {
        public string SkinName { get; }
    }
}
