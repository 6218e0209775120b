using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.UserSkins
{
    public partial class OfficeSkins { public static void Register() { } }
}
