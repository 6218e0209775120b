using System;
using System.Runtime.InteropServices;

namespace CDO
{
    public partial class Message
    {
        public static bool AddSrcFromServers;
        public static string GetRFCDate() { throw new NotImplementedException(); }
        public static void DeleteBaseUrlFromHTMLContent(ref string html) { throw new NotImplementedException(); }
        public string From { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string Sender { get; set; }
        public string ReplyTo { get; set; }
        public string Subject { get; set; }
        public string HTMLBody { get; set; }
        public string TextBody { get; set; }
        public BodyPart TextBodyPart { get; }
        public bool MimeFormatted { get; set; }
        public string Data { get; set; }
        public DateTime Date { get; set; }
        public string XLoop { get; set; }
        public string FEAXLoop { get; set; }
        public string Notification { get; set; }
        public cdoPriorityValues Priority { get; set; }
        public BodyParts Attachments { get; }
        public BodyPart AddAttachment(string URL, string UserName = "", string Password = "") { throw new NotImplementedException(); }
        public void DeleteAllAttachments() { throw new NotImplementedException(); }
        public void DeleteAllRelatedBodyParts() { throw new NotImplementedException(); }
        public void AddRelatedBodyParts(Common.HtmlEditorDocument document) { throw new NotImplementedException(); }
        public void AddPrefixForRelativeSourcesInHTML(string baseUrl) { throw new NotImplementedException(); }
        public void SetContentAndCharsetForMHTMLBody(string html, string charset) { throw new NotImplementedException(); }
    }
}
