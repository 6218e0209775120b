using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public enum ToListChoiceEnum { Exist, New, Recycle }
}
