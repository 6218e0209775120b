using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class Enumerator : IEnumerator
    {
        public Enumerator(DataConversion.DataSource source, System.IO.StreamReader reader) { }
        public Enumerator(DataConversion.DataSource source, Excel.Worksheet worksheet) { }
        public Enumerator(DataConversion.DataSource source, WABHelper.WABAccess wab) { }
        public Enumerator(DataConversion.DataSource source, ADODB.Recordset rs) { }
        public object Current { get { throw new NotImplementedException(); } }
        public bool MoveNext() { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
    }
}
