using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class MemFields
    {
        public MemFields() { }
        public MemFields(ADODB.Fields fields) { }
        public void Add(string name, object value) { throw new NotImplementedException(); }
        public void Add(MemField field) { throw new NotImplementedException(); }
        public MemField this[string name] { get { throw new NotImplementedException(); } }
        public MemField this[int index] { get { throw new NotImplementedException(); } }
        public int Count { get; }
    }
}
