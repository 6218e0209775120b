using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.Skins
{
    public partial class SkinManager
    {
        public static SkinManager Default { get; }
        public static void EnableFormSkins() { throw new NotImplementedException(); }
        public IEnumerable Skins { get; }
    }
}
