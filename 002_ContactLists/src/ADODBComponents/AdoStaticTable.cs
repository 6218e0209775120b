using System;

namespace ADODBComponents
{
    // Emails (repo) derives from this; the other members Emails uses (Move, Find, AddNew, Update, Requery, Delete,
    // Fields, BOF/EOF, RecordCount, MoveNext, Close) have exactly ADODB.Recordset's shapes -> by analogy with
    // AdoDynamicTable it is modelled as deriving from ADODB.RecordsetClass.
    public partial class AdoStaticTable : ADODB.RecordsetClass
    {
        public AdoStaticTable(ADODB.Connection cn) { }
        protected object prms;
        protected object ra;
        public void Open(string tableName) { throw new NotImplementedException(); }
        public void SeekID(int id) { throw new NotImplementedException(); }
    }
}
