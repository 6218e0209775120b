using System;

namespace WABHelper
{
    public partial class WABAccess
    {
        public void Open(string fileName) { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public uint Count { get; }
        public string GetProperty(string name) { throw new NotImplementedException(); }
        public void MoveNext() { throw new NotImplementedException(); }
    }
}
