using System;

namespace LnList
{
    public partial class ListsOperationWizard : System.Windows.Forms.Form
    {
        public enum OperationKind { Intersection, Substract, Union }
        public System.Windows.Forms.DialogResult Open(string[] listNames, string selectedListName, OperationKind kind) { throw new NotImplementedException(); }
    }
}
