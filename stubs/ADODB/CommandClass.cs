using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public class CommandClass : Command
    {
        public virtual Parameters Parameters { get; }
        public virtual string CommandText { get; set; }
        public virtual Connection ActiveConnection { get; set; }
        public virtual Parameter CreateParameter(string Name, DataTypeEnum Type, ParameterDirectionEnum Direction, int Size = 0, object Value = null) { throw new NotImplementedException(); }
        public virtual Recordset Execute(out object RecordsAffected, ref object Parameters, int Options) { throw new NotImplementedException(); }
    }
}
