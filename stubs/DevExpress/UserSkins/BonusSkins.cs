using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System;

namespace DevExpress.UserSkins
{
    public partial class BonusSkins { public static void Register() { } }
}
