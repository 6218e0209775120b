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
        public ADODB.Recordset ImportRecordset(DataSource source) { throw new NotImplementedException(); }
        public ADODB.Recordset ImportRecordset(DataSource source, string commandText) { throw new NotImplementedException(); }
        public void CancelConvertion() { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
    }
}
