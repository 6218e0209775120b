using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace DevExpress.XtraBars
{
    public partial class BarItemLinkCollection : IEnumerable
    {
        public BarItemLink Add(BarItem item) { throw new NotImplementedException(); }
        public BarItemLink Add(BarItem item, bool beginGroup) { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
    }
}
