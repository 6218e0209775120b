/*
 * Wraps the generated tracking web-service proxy. It keeps the client ID and the last campaign and
 * message IDs in a "Track" registry subkey under HKEY_LOCAL_MACHINE. The constructor opens that
 * key, and Init must run next because it creates Service, which every other call uses. Init then
 * creates or updates the remote account and asks for the tracking domain, all asynchronously.
 * Statistics results reach listeners through the static StatisticsChanged event, and most failures
 * go to ExMgr.Alert and return a default value.
 */
using System;

using System.Windows.Forms;

using Common;
using Microsoft.Win32;
using System.Net.Mail;
using System.Data;
using Responder.TrackingService;
namespace Responder
{
	public class TrackProxy
	{
		public delegate void DelegateTrackStatisticsChange(MessageStatistics messageStatistics);
		private RegistryKey regKey;
		public int ClientID;
		private int lastCampaingID;
		private int lastMessageID;

		/// <summary>
		/// Uses the user-chosen domain when that setting is on, otherwise AutoUrl, so the value can
		/// change once EndGetDomain has run.
		/// </summary>
		public string TrackUrl
		{
			get
			{
				if(m.Settings.TrackUseUserDomain)
					return m.Settings.TrackUserDomain;
				else
					return AutoUrl;
			}
			
		}
  

        /// <summary>
        /// Built from m.TrackingDomain with an http scheme and replaced when EndGetDomain succeeds,
        /// so reads made before that callback see this default.
        /// </summary>
        public string AutoUrl="http://"+m.TrackingDomain;

        /// <summary>
        /// Static, so every subscriber hears results from any instance; it is raised from the
        /// EndGetMessageStatistics completion callback.
        /// </summary>
        public static event DelegateTrackStatisticsChange StatisticsChanged;

        public TrackingService.TrackingService Service;
		public MessageStatistics messageStatistics;
		public int LastCampaingID
		{
			get
			{
				try
				{
					// A missing or non-integer value makes the cast throw, and the catch writes 0,
					// so the first read initializes the registry entry.
					return (int)regKey.GetValue("LastCampaingID");
				}
				catch(Exception)
				{
					regKey.SetValue("LastCampaingID",0);
					return 0;
				}
			}
			set
			{
				this.lastCampaingID = Convert.ToInt32(regKey.GetValue("LastCampaingID"));
				lastCampaingID = value;
				// The registry ends up holding the assigned value.
				regKey.SetValue("LastCampaingID",this.lastCampaingID);
			}
		}

  
		/// <summary>
		/// Same registry-backed pattern as LastCampaingID, under the name "LastMessageID".
		/// </summary>
		public int LastMessageID
		{
			get
			{
				try
				{
					return (int)regKey.GetValue("LastMessageID");
				}
				catch(Exception)
				{
					regKey.SetValue("LastMessageID",0);
					return 0;
				}
			}
			set
			{
				this.lastMessageID = Convert.ToInt32(regKey.GetValue("LastMessageID"));
				lastMessageID = value;
				regKey.SetValue("LastMessageID",this.lastMessageID);
			}
		}
  
 		public TrackProxy()
		{
			// CreateSubKey opens the key or creates it, which needs write access to
			// HKEY_LOCAL_MACHINE.
			regKey=Registry.LocalMachine.CreateSubKey(m.HKEY).CreateSubKey("Track");
		}
		public void Init()
		{
			this.Service = new Responder.TrackingService.TrackingService();
			try
			{
				// A missing value converts to 0, and 0 below means no account exists yet.
				ClientID=Convert.ToInt32(regKey.GetValue("ClientID"));
			}
			catch(Exception ex)
			{
				
				ExMgr.Alert(ex);
			}
			// Service is already created, so the synchronous calls still work when tracking is
			// disabled.
			if (! m.Settings.TrackEnabled )
				return;
			// A new account is created, and its callback stores the ID so the next Init takes the
			// update branch.
			if(ClientID==0)
				Service.BeginCreateAccount(new AsyncCallback(this.EndCreateAccount),this);
			else
			{
			    string date=Convert.ToString(Registry.LocalMachine.CreateSubKey(m.HKEY).GetValue("RegDate"));
				// Sends the registration date and version details with a null callback, so the
				// result of the update is never collected.
				Service.BeginUpdateAccount(ClientID,m.Registration.ProductKey,date,Application.ProductVersion,Tools.GetOSVersion(),
					System.Environment.Version.ToString(),Tools.GetIEVersion(),Tools.GetMDACVersion(),Tools.GetMicrosoftJetVersion(),null,this);
			}
			// Runs for both the create and the update branch.
			Service.BeginGetDomain(new AsyncCallback(EndGetDomain),this);
		}

		private void EndGetDomain(IAsyncResult Result)
		{
			try
			{
				// On failure AutoUrl keeps its default.
				AutoUrl=Service.EndGetDomain(Result);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		#region Client
		private void EndCreateAccount(IAsyncResult Result)
		{
			try
			{
				ClientID=Service.EndCreateAccount(Result);
				regKey.SetValue("ClientID",ClientID);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		/// <summary>
		/// Always succeeds; it performs no check.
		/// </summary>
		public bool Login()
		{
			return (true);
		}
		#endregion

		#region Research Center
		public void ConfirmUnsubscribedEmails(int messageID, string[] unsubscribeList)
		{
			try	
			{
				// A synchronous call whose errors are alerted and not rethrown.
				Service.ConfirmUnsubscribedEmails(ClientID,messageID, unsubscribeList);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
        public void BeginGetMessageStatistics(int campaingID, int messageID)
		{
			try
			{
				// The result arrives later through StatisticsChanged, not as a return value.
				Service.BeginGetMessageStatistics(ClientID,campaingID,messageID,new AsyncCallback(EndGetMessageStatistics),this);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		
		private void EndGetMessageStatistics(IAsyncResult Result)
		{
			try
			{
				StatisticsChanged.Invoke(Service.EndGetMessageStatistics(Result));
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		public int  GetLinkClickCount(int campaingID, int messageID, string link)
		{
			try
			{
				return Service.GetLinkClickCount(ClientID,campaingID,messageID,link);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
				// Failure returns 0, which callers cannot tell apart from zero clicks.
				return 0;
			}
		}
 		public DataTable GetReport(int messageID, string link, int top, int startID)
		{
			try
			{
				// An empty link selects the open report, and any other string selects that link's
				// report; only the first table is returned, and null on failure.
				if(link=="")
                    return Service.GetOpenReport(ClientID,messageID,top,startID).Tables[0];
				return Service.GetLinkReport(ClientID,messageID,link,top,startID).Tables[0];
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
				return null;
			}
		}
        /// <summary>
        /// Uses the same empty-link rule, but has no catch, so service errors reach the caller, for
        /// example UnsubscribeDlg's OK handler.
        /// </summary>
        public string []    GetLinkEmailList(int messageID, string link)
		{
			if(link=="")
				return  Service.GetOpenEmailList(ClientID,messageID);
			return Service.GetLinkEmailList(ClientID,messageID,link);
		}
		public void DeleteMessageReports(int messageID)
		{
			try
			{
				// Fire-and-forget with a null callback: only errors raised while starting the call
				// are caught.
				Service.BeginDeleteMessageReports(ClientID,messageID,null,this);
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}	
		public void DeleteMessageLinkReports(int messageID, string link)
		{
			try
			{
				Service.BeginDeleteMessageLinkReports(ClientID,messageID,link,null,this);

			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
		#endregion
	}
}
