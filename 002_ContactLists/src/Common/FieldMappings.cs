using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class FieldMappings
    {
        public void Add(FieldMapping mapping) { throw new NotImplementedException(); }
        public void Add(string name, string tableField) { throw new NotImplementedException(); }
        public void Add(string name, bool visible) { throw new NotImplementedException(); }
        public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
        public FieldMappings Clone() { throw new NotImplementedException(); }
        public FieldMapping this[string name] { get { throw new NotImplementedException(); } }
    }
}
