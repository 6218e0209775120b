using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class NewListDlg : Form
    {
        public string[] Lists;
        public TextBox ListNameBox;
        public string ListName;
        public string Comments;
        public DialogResult Edit(List list, Form owner) { throw new NotImplementedException(); }
    }
}
