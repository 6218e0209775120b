using System;
using System.Runtime.InteropServices;

namespace ADODB
{
    public class RecordsetClass : Recordset
    {
        public virtual void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options) { throw new NotImplementedException(); }
        public virtual object ActiveConnection { get; set; }
        public virtual bool EOF { get; }
        public virtual bool BOF { get; }
        public virtual Fields Fields { get; }
        public virtual int State { get; }
        public virtual int RecordCount { get; }
        public virtual void MoveNext() { throw new NotImplementedException(); }
        public virtual void MoveFirst() { throw new NotImplementedException(); }
        public virtual void Move(int NumRecords, object Start = null) { throw new NotImplementedException(); }
        public virtual void Find(string Criteria, int SkipRecords, SearchDirectionEnum SearchDirection, object Start) { throw new NotImplementedException(); }
        public virtual void AddNew(object FieldList = null, object Values = null) { throw new NotImplementedException(); }
        public virtual void Update(object Fields = null, object Values = null) { throw new NotImplementedException(); }
        public virtual void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent) { throw new NotImplementedException(); }
        public virtual void Requery(int Options = -1) { throw new NotImplementedException(); }
        public virtual void Close() { throw new NotImplementedException(); }
    }
}
