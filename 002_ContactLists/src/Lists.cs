using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace ContactLists
{
    public partial class Lists
    {
        public delegate void SomethingChanged();
        public static ADODB.ConnectionClass cn;
        public static string cnstring;
        public static string dbfilename;
        public static void UpgradeDatabase(ADODB.Connection cn) { throw new NotImplementedException(); }
        public event SomethingChanged Changed;
        public ContactListsBox ContactListsBox;
        public ContactsDatabases ContactsDatabases;
        public ContactsDatabases.IsUsed isUsed;
        public ContactsDatabases.IsUsed isUsedByOptIn;
        public OrderByField[] orderBy;
        public bool Sort;
        public List Recycle;
        public int Count { get; }
        public List this[int index] { get { throw new NotImplementedException(); } }
        public List this[string name] { get { throw new NotImplementedException(); } }
        public void Add(List list) { throw new NotImplementedException(); }
        public void Add(List list, bool flag) { throw new NotImplementedException(); }
        public void Remove(string name) { throw new NotImplementedException(); }
        public void RenameList(string oldName, string newName, string newDescription) { throw new NotImplementedException(); }
        public string[] GetListNames() { throw new NotImplementedException(); }
        public string[] GetListNamesWithRecycle() { throw new NotImplementedException(); }
        public void Open(ContactsDatabase database) { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
    }
}
