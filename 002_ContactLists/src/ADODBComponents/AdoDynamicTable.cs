using System;

namespace ADODBComponents
{
    // Repo code converts AdoDynamicTable to ADODB.Recordset (Contacts.cs:127 `return table;`, EmailEngine.cs:762),
    // so it must derive from ADODB.RecordsetClass (or implement ADODB.Recordset). Its Close/State/EOF/MoveFirst/
    // MoveNext/ActiveConnection uses therefore resolve to the inherited Recordset members.
    public partial class AdoDynamicTable : ADODB.RecordsetClass
    {
        public void Open(ADODB.Connection cn, string table, string fields, string condition, string orderBy) { throw new NotImplementedException(); }
        public int Count { get; }
    }
}
