/*
 * Holds one autoresponder message: sender details, recipients source, schedule, tracking counters
 * and a CDO message whose MIME text is kept in mime.txt beside a binary Message.bin, inside a
 * numbered folder under the autoresponder's messages folder. The constructor picks the next folder
 * number, creates the folders and an empty HTML page, and takes a new track ID from the shared
 * track proxy. Build turns an editor document into the CDO message: attachments, From line, body
 * and charset, bracketed field calls, related parts, tracking links, priority and read receipt.
 * Setting State, RecipientsSource or SchedulerTask saves the object at once, and changes to State
 * and SendingTime raise static events shared by every message.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Text.RegularExpressions;
using Common;

namespace Responder
{
	[Serializable]
	public class AutoresponderMessage : ICloneable,ISerializable
	{
		
		/// <summary>
		/// Target choice for read receipts; Build itself only reads EmailForNotification.
		/// </summary>
		public enum NotificationToEnum {OtherEmail,Default};
		
		/// <summary>
		/// Owning autoresponder; its dirName and TrackID are used to build the folder paths and
		/// tracking addresses.
		/// </summary>
		public Autoresponder Autoresponder;
		/// <summary>
		/// Folder number under the messages folder, assigned by CreateDirectory.
		/// </summary>
		public int ID;
		/// <summary>
		/// Taken from the shared m.TrackProxy.LastMessageID counter, which the constructor
		/// increments; tracking URLs and report deletion use it.
		/// </summary>
		public int TrackID;
		public bool TrackOpens;
		public int OpenCount;
		public int ClickCount;
		public int UnsubscribeCount;
		public int RecipientsCount;
		
		/// <summary>
		/// Not written by the formatter; its MIME text is saved and restored separately through
		/// SaveMime and LoadMime.
		/// </summary>
		[NonSerialized] 
		public CDO.Message Message;
		private RecipientsSource	recipientsSource=new RecipientsSource();
		public RecipientsSource		RecipientsSource
		{
			// Going through the State setter saves the object and raises StateChanged; Serialize
			// then saves it a second time.
			set{recipientsSource=value;State=AutoresponderMessageState.New;Serialize();}
			get{return recipientsSource;}
		}
		
		
		private SchedulerTask schedulerTask;
		public SchedulerTask	SchedulerTask
		{
			// Each assignment writes the whole message to Message.bin.
			set{schedulerTask=value;Serialize();}
			get{return schedulerTask;}
		}
		
		//--------FieldCalls
		public StringArrayList		FieldCalls=new StringArrayList();
		


		//--------TrackCalls
		public TrackLinkCalls TrackLinkCalls;
		

		
		/// <summary>
		/// When set, Build adds a Disposition-Notification-To header.
		/// </summary>
		public bool RequestNotification;
		public bool SendAsSnapshot;
		public String FromName=string.Empty;
		public String FromEmail=string.Empty;
		public NotificationToEnum NotificationTo=NotificationToEnum.Default;
		public String EmailForNotification=string.Empty;
		/// <summary>
		/// Only "High", "Normal" and "Low" change Message.Priority; any other value leaves the CDO
		/// priority as it was.
		/// </summary>
		public String Priority=string.Empty;

		String dirName;
		public String dirNameHtml;

		String fileNameMime;
		public string fileNameAutoresponderDB;
		public string fileName;
		
		public AutoresponderMessageSendType SendType;
		public bool ResendFailed;
		public string SendAsSnapshotUrl=string.Empty;
		/// <summary>
		/// Build overwrites this from document.IsHtml on every call.
		/// </summary>
		public bool IsHtml=true;
		/// <summary>
		/// Starts from the global setting and is copied onto the editor document by SaveHTML.
		/// </summary>
		public bool LoadResources=true;
		/// <summary>
		/// Read only in HTML mode, where it decides whether a plain text body is added.
		/// </summary>
		public bool IncludePlainText=true;
		//----------Attachments
		public StringArrayList AttachmentFileNames=new StringArrayList();
		public string InsertedSnapshotName=string.Empty;
		/// <summary>
		/// Autoresponder must be assigned before CreateDirectory, which needs its dirName. Every
		/// construction, including Clone and a failed Deserialize, uses up a track ID and creates a
		/// new folder.
		/// </summary>
		public AutoresponderMessage(Autoresponder Autoresponder)
		{
			this.Autoresponder=Autoresponder;
			Message = new CDO.Message();
			schedulerTask=new SchedulerTask();
			TrackID=++m.TrackProxy.LastMessageID;
			TrackOpens=m.Settings.TrackEnabled;
			LoadResources=m.Settings.LoadResourcesIntoMessage;
			CreateDirectory();
			this.TrackLinkCalls=new TrackLinkCalls(Autoresponder.TrackID,TrackID);
		}
		/// <summary>
		/// Position in the owner's list, or -1 when the message is not in it.
		/// </summary>
		public int Index
		{
			get
			{
				return this.Autoresponder.Messages.IndexOf(this);
			}
		}
		/// <summary>
		/// For an autoresponder dirName of D and an ID of 3 this gives D\messages\3\Message.bin,
		/// D\messages\3\html and D\messages\3\mime.txt.
		/// </summary>
		public void InitDirNames()
		{
			dirName=string.Format("{0}\\messages\\{1}",this.Autoresponder.dirName,ID);
			fileName=string.Format("{0}\\Message.bin",dirName);
			dirNameHtml=string.Format("{0}\\html",dirName);
			fileNameMime=string.Format("{0}\\mime.txt",dirName);

		}
		public void CreateDirectory()
		{
			//create directories
			ID=Autoresponder.GetMaxID(string.Format("{0}\\messages",this.Autoresponder.dirName))+1;
			
			InitDirNames();
			Directory.CreateDirectory(dirName);
			Directory.CreateDirectory(dirNameHtml);
			// Close releases the handle that File.Create opens, leaving an empty Message.htm.
			File.Create(dirNameHtml+"\\Message.htm").Close();
		}
		public void DeleteDirectory()
		{
			// Tracking reports are removed first, so they go even when deleting the folder fails.
			DeleteTrackStatistics();
			try
			{
				// The path is built from Folders.Autoresponders and the autoresponder ID rather
				// than from dirName; a failure is passed to ExMgr.Alert and not rethrown.
				string path=string.Format("{0}\\{1}\\messages\\{2}",Folders.Autoresponders,this.Autoresponder.ID,ID);
				Directory.Delete(path,true);				
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		/// <summary>
		/// Empties a folder but keeps it. Each entry is deleted on its own and its errors are
		/// swallowed, so one locked file does not stop the rest; a missing folder is a no-op.
		/// </summary>
		public static void ClearDirectory(string path)
		{

			DirectoryInfo dir=new DirectoryInfo(path);
			if(dir.Exists)
			{
				FileSystemInfo [] arrfs=dir.GetFileSystemInfos();
				for(int i=0;i<arrfs.Length;i++)
				{
					try
					{
						if(arrfs[i] is DirectoryInfo)
							((DirectoryInfo)arrfs[i]).Delete(true);
						else 
							arrfs[i].Delete();					
					}
					catch(Exception){}
				}
			}
		}
		public void Serialize()
		{
			// Formatting calls GetObjectData, which also rewrites mime.txt, so every save updates
			// both files.
			BinarySerializer.Serialize(fileName,this);
		}
		public static AutoresponderMessage Deserialize(Autoresponder Autoresponder,string fileName)
		{
			AutoresponderMessage message;
			message=(AutoresponderMessage)BinarySerializer.Deserialize(fileName);
			if(message==null)
			{
				// A null result yields a fresh message with its own new folder and track ID.
				message=new AutoresponderMessage(Autoresponder);
			}
			// A message read is given the path it was read from, so later saves overwrite that
			// file; a new one keeps the path in its own folder.
			else
				message.fileName=fileName;
			return message;
		}
		/// <summary>
		/// Replaces Message.Data with the whole file; StreamReader throws when mime.txt is missing.
		/// </summary>
		public void LoadMime()
		{
			using(StreamReader sr=new StreamReader(fileNameMime))
			{
				Message.Data=sr.ReadToEnd();
				sr.Close();
			}
		}
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		private AutoresponderMessage(SerializationInfo info, StreamingContext context)
		{
			// Fields are restored first so that fileNameMime is set before LoadMime reads it, and
			// Message has to be recreated because it was not serialized.
			SerialHelper.SetObjectData(this,info, context);
			Message = new CDO.Message();
			LoadMime();
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter=true)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerialHelper.GetObjectData(this,info, context);
			SaveMime();
		}
		public void SaveMime()
		{
			using(StreamWriter sr=new StreamWriter(fileNameMime))
			{
				sr.Write(Message.Data);
				sr.Close();
			}
		}
		public void DeleteTrackStatistics()
		{
			m.TrackProxy.DeleteMessageReports(TrackID);
		}
		/// <summary>
		/// The LoadResources flag is copied to the document before HTMLBuilder writes its source
		/// into the html folder.
		/// </summary>
		public void SaveHTML(HtmlEditorDocument htmlEditorDocument)
		{
			htmlEditorDocument.LoadResources=LoadResources;
			new HTMLBuilder(dirNameHtml,htmlEditorDocument,m.Settings.DeleteScriptFromHtml).SaveSource();
		}
		

		#region ICloneable Members
		object ICloneable.Clone()
		{
			// The copy gets a new folder, ID and track ID from the constructor; only the sender,
			// attachment list, CDO headers and MIME data are carried over.
			AutoresponderMessage am=new AutoresponderMessage(this.Autoresponder);
			am.FromEmail=this.FromEmail;
			am.FromName=this.FromName;
			am.AttachmentFileNames=AttachmentFileNames.Clone();
			am.Message.CC=this.Message.CC;
			am.Message.From=this.Message.From;
			am.Message.Sender=this.Message.Sender;
			am.Message.Subject=this.Message.Subject;
			am.Message.Data=this.Message.Data;
			am.Autoresponder=Autoresponder;
			return am;
		}

		#endregion
		
		/// <summary>
		/// Static, so a handler added through StateChanged hears about every message.
		/// </summary>
		private static DelegateCampaignMessageStateChanged campaignMessageStateChanged;
		
		private AutoresponderMessageState state;
	
		public void StartSend()
		{
			RecipientsCount=recipientsSource.GetCount();
		}
		public void StopSend()
		{
			// HoldQueue ends as Stopped and any other send type as Sent; both go through the State
			// setter, which saves and notifies.
			if(this.SendType==AutoresponderMessageSendType.HoldQueue)
				this.State=AutoresponderMessageState.Stopped;
			else this.State=AutoresponderMessageState.Sent;
		}

		public void InitSendMgr()
		{
			string connectionString=string.Format(m.cnstringTemplate,this.fileNameAutoresponderDB);
			
		}
		private static DelegateCampaignMessageStateChanged sendingTimeChanged;
		/// <summary>
		/// Rebuilds the CDO message from scratch on each call and returns true on every path.
		/// LoadRes decides whether resources are fetched from servers into the message.
		/// </summary>
		public bool Build(string sourceFileName,HtmlEditorDocument document,bool LoadRes)
		{
			// Both attachment lists are cleared before re-adding, so a second Build does not
			// duplicate attachments.
			Message.DeleteAllAttachments();
			Message.Attachments.DeleteAll();
			foreach(String file in AttachmentFileNames)
			{
				Message.AddAttachment(file,"","");
			}
			
			// With a FromName of N and a FromEmail of E, From becomes "N" <E>; with no name it is
			// just E.
			if(FromName.Length==0)
				Message.From=FromEmail;
			else
				Message.From=String.Format("\"{0}\" <{1}>",FromName,FromEmail);

			Message.DeleteAllRelatedBodyParts();
			//Message.TextBodyPart default charset is unicode
			//if document.Charset is "unicode", we need overwrite this charset by utf-8;
			//this is necessary, because otherwise symbols from Unicode page ar displayed
			//as question marks while opening message in outlook
			if(document.Charset=="unicode")
				document.Charset="utf-8";

			if(document.IsHtml)
			{
				IsHtml=true;
				Message.MimeFormatted=true;
				string html=document.Html;
				CDO.Message.DeleteBaseUrlFromHTMLContent(ref html);

				//call DeleteBaseUrlFromHTMLContent before SetContentAndCharsetForMHTMLBody
				Message.SetContentAndCharsetForMHTMLBody(html,document.Charset);
				if(IncludePlainText)
				Message.TextBody=document.Text;
			}
			else
			{
				IsHtml=false;
				Message.MimeFormatted=false;
				// The text is sent to ASCII, where each non-ASCII character becomes '?', and back
				// again; "abc" survives unchanged and gets ascii, while "café" returns as "caf?"
				// and gets utf-8.
				System.Text.Encoding ascii=System.Text.Encoding.ASCII;
				string document_Text = document.Text;
				string convert_document_Text=System.Text.Encoding.Unicode.GetString(
					System.Text.Encoding.Convert(
					ascii,
					System.Text.Encoding.Unicode,
					System.Text.Encoding.Convert(
					System.Text.Encoding.Unicode,
					ascii,
					System.Text.Encoding.Unicode.GetBytes(document_Text))));
				if(document_Text==convert_document_Text)
					Message.TextBodyPart.Charset="ascii";
				else
					Message.TextBodyPart.Charset="utf-8";

				
				Message.TextBody = document_Text;
			}

			// The headers and bodies are read once, scanned for field calls, and written back.
			// HTMLBody is written back only in MIME mode.
			string msgCC=Message.CC;
			string msgFrom=Message.From;
			string msgSender=Message.Sender;
			string TextBody=Message.TextBody;
			string HtmlBody=Message.HTMLBody;
			string msgSubject=Message.Subject;
			
			// Clearing first means the list holds only fields present after this build, each
			// listed once across text, HTML and subject.
			FieldCalls.Clear();
			
			FindFieldCall(TextBody);
			FindFieldCall(HtmlBody);
			FindFieldCall(msgSubject);

			Message.CC=msgCC;
			Message.From=msgFrom;
			Message.Sender=msgSender;
			Message.Subject=msgSubject;
			
			Message.TextBody=TextBody;

			if(Message.MimeFormatted)
				Message.HTMLBody=HtmlBody;

			if(document.IsHtml)
			{
				string BaseUrl=document.BaseUrl;
				if(BaseUrl!=null && BaseUrl.Length > 0)
				{
					// A local folder takes the file prefix; a URL such as http://... keeps its own.
					if(BaseUrl.IndexOf("://")==-1)
					BaseUrl="file:///"+BaseUrl;
					
					//Call AddSrcFromServers before AddRelatedBodyParts
					if(LoadRes)
					{
						// AddSrcFromServers is static on CDO.Message, so each branch sets it just
						// before AddRelatedBodyParts instead of relying on an earlier value.
						CDO.Message.AddSrcFromServers=true;
						Message.AddRelatedBodyParts(document);
					}
					else
					{
						CDO.Message.AddSrcFromServers=false;
						// A BaseUrl that Uri cannot parse becomes null. Relative sources are
						// prefixed only for a parsed non-file base such as http, so a local folder
						// base gets no prefix.
						Uri BaseUri=null;
						try
						{
							BaseUri=new Uri(BaseUrl);
						}
						catch(Exception)
						{
							BaseUri=null;}
						if(BaseUrl!=null && BaseUrl.Length > 0 && BaseUri!=null && !BaseUri.IsFile)
						{
							Message.AddPrefixForRelativeSourcesInHTML(BaseUrl);
						}
						Message.AddRelatedBodyParts(document);
					}
				}
				else if(LoadRes)
				{
					CDO.Message.AddSrcFromServers=true;
					Message.AddRelatedBodyParts(document);
				}
				else
				{
					CDO.Message.AddSrcFromServers=false;
					Message.AddRelatedBodyParts(document);
				}
			}

			// The links go through the tracking address, and with TrackOpens an open image is added, after the related parts
			// so that the image is not loaded into the message; the recipient's field is filled in at sending.
			if(document.IsHtml && m.Settings.TrackEnabled)
			{
				string html=regexLink.Replace(Message.HTMLBody,new MatchEvaluator(TrackLink));
				Message.HTMLBody=TrackOpens ? html+string.Format("<img src=\"{0}\" width=\"1\" height=\"1\">",TrackCall) : html;
			}

			//Priority
			if(Priority=="High")
				Message.Priority=CDO.cdoPriorityValues.cdoHigh;
			else if(Priority=="Normal")
				Message.Priority=CDO.cdoPriorityValues.cdoNormal;
			else if(Priority=="Low")
				Message.Priority=CDO.cdoPriorityValues.cdoLow;
			
			if(RequestNotification)
			{
				// An empty address is filled from From and stays in the field for later builds.
				if (EmailForNotification.Length==0)
					EmailForNotification=Message.From;
				Message.Notification="Disposition-Notification-To: "+EmailForNotification;
			}
			else
			{
				// Clears any receipt header left by an earlier build.
				Message.Notification="";
			}
			
			return true;
		}

		/// <summary>
		/// Static and stateful: Match starts a scan and NextMatch continues it, and every message
		/// shares this one instance.
		/// </summary>
		private static MyMatch matchField=new MyMatch("[","]");
		/// <summary>
		/// Empty and null text is skipped. Each match is added only if it is not already listed, so
		/// "[Name] … [Name]" yields one entry.
		/// </summary>
		private void FindFieldCall(string text)
		{
			if(text==null || text.Length==0)
				return;
			
			string sm=matchField.Match(text);
			while(matchField.Success)
			{
				if(sm!=null)
				{
					if(!FieldCalls.Contains(sm))
						FieldCalls.Add(sm);
				}
				sm=matchField.NextMatch();
			}
		}

		/// <summary>
		/// Matches the url= tail that TrackLink writes, from "url=" up to the closing quote and
		/// bracket.
		/// </summary>
		private static MyMatch matchTrackURL=new MyMatch("url=","\">");
		/// <summary>
		/// Only anchors with a double-quoted href that starts with http are matched; single-quoted
		/// or other schemes stay untouched.
		/// </summary>
		private static Regex regexLink=new Regex("<a\\s([^>]*?)href=\"(http[^\"]*)\"([^>]*)>",RegexOptions.IgnoreCase);

		/// <summary>
		/// The tracking address of this message for the recipient that the engine fills in at sending.
		/// </summary>
		private string TrackCall
		{
			get
			{
				return string.Format("{0}/?client={1}&campaign={2}&message={3}&email=[{4}]",m.TrackProxy.TrackUrl,m.TrackProxy.ClientID,Autoresponder.TrackID,TrackID,m.EmailFieldsFollowUp[0]);
			}
		}

		/// <summary>
		/// A link through the tracking address, ending in url= its original link, as FindTrackLinkCall reads it.
		/// </summary>
		private string TrackLink(Match match)
		{
			// The link is HTML-decoded first, so &amp; becomes &, and then URL-encoded so it can
			// sit inside the tracking query string.
			return string.Format("<a{0} {1}href=\"{2}&url={3}\">",match.Groups[3].Value,match.Groups[1].Value,TrackCall,HttpUtility.UrlEncode(HttpUtility.HtmlDecode(match.Groups[2].Value)));
		}

		/// <summary>
		/// Rebuilds TrackLinkCalls from the url= parts in the current HTML and deletes server
		/// reports for links that have gone. Old {A,B} and new {B,C} leave the list as {B,C}, and
		/// A's reports are deleted. Empty HTML returns early and keeps the old list.
		/// </summary>
		public void FindTrackLinkCall()
		{ 
			if(Message.HTMLBody==null || Message.HTMLBody.Length==0)
			return;
			TrackLinkCalls tlc=this.TrackLinkCalls.Clone();
			
			this.TrackLinkCalls.Clear();

			string sm=matchTrackURL.Match(Message.HTMLBody);
			while(matchTrackURL.Success)
			{
				if(sm!=null)
				{
					// Strips the four characters of "url=" and the two closing characters before
					// decoding.
					sm=sm.Remove(0,4);
					sm=sm.Remove(sm.Length-2,2);
					sm=HttpUtility.UrlDecode(sm);
					if(!this.TrackLinkCalls.Contains(sm))
						this.TrackLinkCalls.Add(sm);
				}
				sm=matchTrackURL.NextMatch();
			}

			for(int i=0;i<this.TrackLinkCalls.Count;i++)
			{
				string link=this.TrackLinkCalls[i].Link;
				if(tlc.Contains(link))
					tlc.Remove(tlc[link]);
			}

			for(int i=0;i<tlc.Count;i++)
			{
				m.TrackProxy.DeleteMessageLinkReports(TrackID,tlc[i].Link);
			}
		}
		public static event DelegateCampaignMessageStateChanged StateChanged
		{
			add {campaignMessageStateChanged+=value;}
			remove {campaignMessageStateChanged-=value;}
		}
		public AutoresponderMessageState State
		{
			set
			{
				// The state is saved before handlers run, so they observe it already on disk.
				state=value;
				Serialize();
				if(campaignMessageStateChanged!=null)
					campaignMessageStateChanged(this);
				
			}
			get
			{
				return state;
			}
		}
		public string Status
		{
			get
			{
				switch(state)
				{
					case AutoresponderMessageState.New:
						return "New";
					case AutoresponderMessageState.Sending:
						return "Sending";
					case AutoresponderMessageState.Stopped:
						return "Stopped";
					case AutoresponderMessageState.Sent:
						return "Sent";
				}
				// Any state outside the four cases is shown as "?".
				return "?";
			}
		}
		public static event Responder.DelegateCampaignMessageStateChanged SendingTimeChanged
		{
			add
			{ 
				sendingTimeChanged+=value;
			}
			remove
			{
				sendingTimeChanged-=value;
			}
		}
		private string sendingTime;
		public string SendingTime
		{
			set
			{
				// Unlike State, this is not saved; it only notifies SendingTimeChanged handlers.
				sendingTime=value;
				if(sendingTimeChanged!=null)
					sendingTimeChanged(this);
			}
			get
			{
				return sendingTime;
			}
		}
	}
}
