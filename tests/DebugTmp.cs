using System; using Responder; using Xunit; using Common;
namespace Tests { public class DebugTmp { [Fact] public void D() {
 string log = "";
 delegateWriteToLog w = (s,a,t) => log += a + "\n" + t + "\n";
 ExMgr.handlerWriteToLog += w;
 Responder.FileNames.AutoresponderDBTemplate = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Autoresponder.mdb");
 if (m.TrackProxy == null) m.TrackProxy = new TrackProxy(); if (m.Settings == null) m.Settings = new Settings();
 var a = new Autoresponder(new Autoresponders { fileName = System.IO.Path.GetTempFileName() });
 a.Inbox.Add(new Email { SUID = "waiting" });
 ExMgr.handlerWriteToLog -= w;
 a.DeleteDirectory();
 Assert.True(log == "", log);
}}}
