using System.Collections.Generic;
using System.Collections;
using System;

namespace DataConversion
{
    public partial class DataConverter
    {
        public DataSource Destination;
        public event ErrorHandler Error;
        public event InitProgressHandler InitProgress;
        public event ProgressEventHandler Progress;
        public event ProgressCompletedHandler ProgressCompleted;
        public void ExportRecordset(ADODB.Recordset rs) { throw new NotImplementedException(); }
        public void ExportToExcel(ADODB.Recordset rs) { throw new NotImplementedException(); }
        public ADODB.Recordset ImportRecordset(DataSource source)
        {
            return ImportRecordset(source, "SELECT * FROM [" + source.TableName + "]");
        }

        /// <summary>
        /// The rows that the query gives from the database file the source names.
        /// </summary>
        public ADODB.Recordset ImportRecordset(DataSource source, string commandText)
        {
            ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
            cn.Open("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + source.Name, "", "", -1);
            ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
            rs.Open(commandText, cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockReadOnly, (int)ADODB.CommandTypeEnum.adCmdText);
            return rs;
        }
        public void CancelConvertion() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
    }
}
