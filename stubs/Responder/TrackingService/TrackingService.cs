using System.Data;
using System;

namespace Responder.TrackingService
{
    public partial class TrackingService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public TrackingService() { }
        public IAsyncResult BeginCreateAccount(AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public int EndCreateAccount(IAsyncResult asyncResult) { throw new NotImplementedException(); }
        public IAsyncResult BeginUpdateAccount(int clientID, string productKey, string regDate, string productVersion, string osVersion,
            string netVersion, string ieVersion, string mdacVersion, string jetVersion, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public IAsyncResult BeginGetDomain(AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public string EndGetDomain(IAsyncResult asyncResult) { throw new NotImplementedException(); }
        public void ConfirmUnsubscribedEmails(int clientID, int messageID, string[] emails) { throw new NotImplementedException(); }
        public IAsyncResult BeginGetMessageStatistics(int clientID, int campaignID, int messageID, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public MessageStatistics EndGetMessageStatistics(IAsyncResult asyncResult) { throw new NotImplementedException(); }
        public int GetLinkClickCount(int clientID, int campaignID, int messageID, string link) { throw new NotImplementedException(); }
        public DataSet GetOpenReport(int clientID, int messageID, int top, int startID) { throw new NotImplementedException(); }
        public DataSet GetLinkReport(int clientID, int messageID, string link, int top, int startID) { throw new NotImplementedException(); }
        public string[] GetOpenEmailList(int clientID, int messageID) { throw new NotImplementedException(); }
        public string[] GetLinkEmailList(int clientID, int messageID, string link) { throw new NotImplementedException(); }
        public IAsyncResult BeginDeleteMessageReports(int clientID, int messageID, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
        public IAsyncResult BeginDeleteMessageLinkReports(int clientID, int messageID, string link, AsyncCallback callback, object asyncState) { throw new NotImplementedException(); }
    }
}
