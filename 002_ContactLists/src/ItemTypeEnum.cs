using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public enum ItemTypeEnum { All, Good, Bad, Unknown, Unverified, Broken }
}
