using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class DatabaseExplorerBox : UserControl
    {
        public static string WizardStepName;
        public TablesBox tablesBox;
        public void Open(Database database) { throw new NotImplementedException(); }
    }
}
