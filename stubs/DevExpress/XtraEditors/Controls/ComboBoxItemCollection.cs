using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraEditors.Controls
{
    public partial class ComboBoxItemCollection
    {
        public void AddRange(object[] items) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
    }
}
