using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System;

namespace Responder
{
    [Serializable]
    public partial class TrackLinkCalls
    {
        public TrackLinkCalls(int autoresponderTrackID, int messageTrackID) { }
        public TrackLinkCalls Clone() { throw new NotImplementedException(); }
        public void Clear() { throw new NotImplementedException(); }
        public bool Contains(string link) { throw new NotImplementedException(); }
        public void Add(string link) { throw new NotImplementedException(); }
        public void Remove(TrackLinkCall call) { throw new NotImplementedException(); }
        public int Count { get; }
        public TrackLinkCall this[int index] { get { throw new NotImplementedException(); } }
        public TrackLinkCall this[string link] { get { throw new NotImplementedException(); } }
    }
}
