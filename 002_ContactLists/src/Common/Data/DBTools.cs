using System.Data;
using System;

namespace Common.Data
{
    public partial class DBTools
    {
        public static void Execute(ADODB.Connection cn, string sql) { throw new NotImplementedException(); }
        public static int GetCount(ADODB.Connection cn, string sql) { throw new NotImplementedException(); }
        public static DataTable GetDataTable(ADODB.Connection cn, string sql) { throw new NotImplementedException(); }
        public static ADODB.Recordset GetRecordset(ADODB.Connection cn, string sql) { throw new NotImplementedException(); }
    }
}
