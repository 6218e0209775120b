using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists.Import.Text
{
    public partial interface ICommonImportText { }
}
