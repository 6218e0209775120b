using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class OrderByField
    {
        public string fieldName;
        public bool asc;
    }
}
