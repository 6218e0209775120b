using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    public partial class TableViewInfo
    {
        public static TableViewInfo Deserialize(string fileName) { throw new NotImplementedException(); }
        public void Serialize() { throw new NotImplementedException(); }
        public void Add(string name, bool visible) { throw new NotImplementedException(); }
        public TableViewInfo Clone() { throw new NotImplementedException(); }
        public int Count { get; }
        public int VisibleCount { get; }
        public ColumnViewInfo this[int index] { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
