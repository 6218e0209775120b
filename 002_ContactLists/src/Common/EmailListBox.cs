using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System;

namespace Common
{
    // ---- user controls ----
    public partial class EmailListBox : UserControl
    {
        public bool LogVisible { get; set; }
        public void Bind(ADODBComponents.AdoDynamicTable table, TableViewInfo tableViewInfo, FieldMappings fieldMappings) { throw new NotImplementedException(); }
        public void Unbind() { throw new NotImplementedException(); }
        public void LoadData() { throw new NotImplementedException(); }
        public ArrayList GetSelectedItems() { throw new NotImplementedException(); }
    }
}
