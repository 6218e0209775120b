using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class DatabasesBox : UserControl
    {
        public static string WizardStepName;
        public static string WizardStepDescription;
        public ListView listView;
        public void Open(Databases databases) { throw new NotImplementedException(); }
    }
}
