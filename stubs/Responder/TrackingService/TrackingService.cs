// Stands in for the vendor's tracking web service (a SOAP web reference): it keeps its accounts and the opens, clicks and
// unsubscribes it records in text files in Folder, and answers the client's calls from them. What a tracking server records
// when a recipient opens a message or clicks one of its links is recorded here by Record, which Main calls for the requests of the
// tracked links and open images of sent mail.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Responder.TrackingService
{
	public class TrackingService
	{
		public static string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TrackingService");
		// The link whose clicks are unsubscribes.
		private const string UnsubscribeLink = "Unsubscribe";
		private static readonly object sync = new object();

		// A call row: ID, CampaignID, MessageID, Link ("" for an open), Email, Date.
		private const int ID = 0, Campaign = 1, Message = 2, Link = 3, Email = 4, Date = 5;

		/// <summary>
		/// Records that email opened the message (link "") or clicked its link.
		/// </summary>
		public void Record(int clientID, int campaignID, int messageID, string link, string email)
		{
			lock (sync)
			{
				List<string[]> calls = Read(CallsFile(clientID));
				int id = calls.Count == 0 ? 1 : int.Parse(calls[calls.Count - 1][ID]) + 1;
				calls.Add(new string[] { id.ToString(), campaignID.ToString(), messageID.ToString(), link, email, DateTime.Now.ToString("s") });
				Write(CallsFile(clientID), calls);
			}
		}

		/// <summary>
		/// Serves the tracked links and open images of sent mail at the address given (the user's own tracking domain, such as
		/// http://127.0.0.1:8090): a request with url= is a click on that link, answered with a redirect to it; one without is an open.
		/// </summary>
		public static void Main(string[] args)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(args[0].TrimEnd('/') + "/");
			listener.Start();
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				NameValueCollection query = context.Request.QueryString;
				try
				{
					new TrackingService().Record(int.Parse(query["client"]), int.Parse(query["campaign"]), int.Parse(query["message"]), query["url"] ?? "", query["email"]);
					if (query["url"] != null) context.Response.Redirect(query["url"]);
				}
				catch (Exception)
				{
					context.Response.StatusCode = 400;
				}
				context.Response.Close();
			}
		}

		#region Account
		public IAsyncResult BeginCreateAccount(AsyncCallback callback, object asyncState)
		{
			return Begin(delegate
			{
				List<string[]> accounts = Read(AccountsFile);
				accounts.Add(new string[] { (accounts.Count + 1).ToString() });
				Write(AccountsFile, accounts);
				return accounts.Count;
			}, callback, asyncState);
		}

		public int EndCreateAccount(IAsyncResult asyncResult)
		{
			return End<int>(asyncResult);
		}

		public IAsyncResult BeginUpdateAccount(int clientID, string productKey, string regDate, string productVersion, string osVersion,
			string netVersion, string ieVersion, string mdacVersion, string jetVersion, AsyncCallback callback, object asyncState)
		{
			return Begin(delegate
			{
				List<string[]> accounts = Read(AccountsFile);
				accounts.RemoveAll(a => a[0] == clientID.ToString());
				accounts.Add(new string[] { clientID.ToString(), productKey, regDate, productVersion, osVersion, netVersion, ieVersion, mdacVersion, jetVersion });
				Write(AccountsFile, accounts.OrderBy(a => int.Parse(a[0])));
				return clientID;
			}, callback, asyncState);
		}

		/// <summary>
		/// The address that tracked links point at: this machine, where the service runs.
		/// </summary>
		public IAsyncResult BeginGetDomain(AsyncCallback callback, object asyncState)
		{
			return Begin(() => "http://" + Dns.GetHostName(), callback, asyncState);
		}

		public string EndGetDomain(IAsyncResult asyncResult)
		{
			return End<string>(asyncResult);
		}
		#endregion

		#region Reports
		public void ConfirmUnsubscribedEmails(int clientID, int messageID, string[] emails)
		{
			lock (sync)
			{
				List<string[]> unsubscribed = Read(UnsubscribedFile(clientID));
				HashSet<string> confirmed = Unsubscribed(unsubscribed, messageID);
				foreach (string email in emails)
				{
					if (confirmed.Add(email)) unsubscribed.Add(new string[] { messageID.ToString(), email });
				}
				Write(UnsubscribedFile(clientID), unsubscribed);
			}
		}

		public IAsyncResult BeginGetMessageStatistics(int clientID, int campaignID, int messageID, AsyncCallback callback, object asyncState)
		{
			return Begin(delegate
			{
				List<string[]> calls = Calls(clientID, messageID).Where(c => c[Campaign] == campaignID.ToString()).ToList();
				MessageStatistics statistics = new MessageStatistics();
				statistics.CampaignID = campaignID;
				statistics.MessageID = messageID;
				statistics.OpenCount = Emails(calls, "").Length;
				statistics.ClickCount = calls.Count(c => c[Link] != "" && c[Link] != UnsubscribeLink);
				statistics.UnsubscribeCount = Emails(calls, UnsubscribeLink).Length;
				return statistics;
			}, callback, asyncState);
		}

		public MessageStatistics EndGetMessageStatistics(IAsyncResult asyncResult)
		{
			return End<MessageStatistics>(asyncResult);
		}

		public int GetLinkClickCount(int clientID, int campaignID, int messageID, string link)
		{
			return Calls(clientID, messageID).Count(c => c[Campaign] == campaignID.ToString() && c[Link] == link);
		}

		public DataSet GetOpenReport(int clientID, int messageID, int top, int startID)
		{
			return GetLinkReport(clientID, messageID, "", top, startID);
		}

		/// <summary>
		/// The calls of the link after the call startID, at most top of them, with whether the address was confirmed unsubscribed.
		/// </summary>
		public DataSet GetLinkReport(int clientID, int messageID, string link, int top, int startID)
		{
			DataTable table = new DataTable("Report");
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("Email", typeof(string));
			table.Columns.Add("Date", typeof(DateTime));
			table.Columns.Add("Unsubscribed", typeof(bool));
			HashSet<string> unsubscribed;
			lock (sync)
			{
				unsubscribed = Unsubscribed(Read(UnsubscribedFile(clientID)), messageID);
			}
			foreach (string[] call in Calls(clientID, messageID).Where(c => c[Link] == link && int.Parse(c[ID]) > startID).Take(top))
			{
				table.Rows.Add(int.Parse(call[ID]), call[Email], DateTime.Parse(call[Date]), unsubscribed.Contains(call[Email]));
			}
			DataSet report = new DataSet();
			report.Tables.Add(table);
			return report;
		}

		public string[] GetOpenEmailList(int clientID, int messageID)
		{
			return GetLinkEmailList(clientID, messageID, "");
		}

		public string[] GetLinkEmailList(int clientID, int messageID, string link)
		{
			return Emails(Calls(clientID, messageID), link);
		}

		public IAsyncResult BeginDeleteMessageReports(int clientID, int messageID, AsyncCallback callback, object asyncState)
		{
			return Begin(delegate
			{
				Delete(CallsFile(clientID), c => c[Message] == messageID.ToString());
				Delete(UnsubscribedFile(clientID), u => u[0] == messageID.ToString());
				return messageID;
			}, callback, asyncState);
		}

		public IAsyncResult BeginDeleteMessageLinkReports(int clientID, int messageID, string link, AsyncCallback callback, object asyncState)
		{
			return Begin(delegate
			{
				Delete(CallsFile(clientID), c => c[Message] == messageID.ToString() && c[Link] == link);
				return messageID;
			}, callback, asyncState);
		}
		#endregion

		#region Files
		private static string AccountsFile
		{
			get { return Path.Combine(Folder, "Accounts.txt"); }
		}

		private static string CallsFile(int clientID)
		{
			return Path.Combine(Folder, clientID + ".txt");
		}

		private static string UnsubscribedFile(int clientID)
		{
			return Path.Combine(Folder, clientID + ".unsubscribed.txt");
		}

		private static List<string[]> Calls(int clientID, int messageID)
		{
			lock (sync)
			{
				return Read(CallsFile(clientID)).Where(c => c[Message] == messageID.ToString()).ToList();
			}
		}

		// Each address once, in any case.
		private static string[] Emails(IEnumerable<string[]> calls, string link)
		{
			return calls.Where(c => c[Link] == link).Select(c => c[Email]).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
		}

		private static HashSet<string> Unsubscribed(List<string[]> unsubscribed, int messageID)
		{
			return new HashSet<string>(unsubscribed.Where(u => u[0] == messageID.ToString()).Select(u => u[1]), StringComparer.OrdinalIgnoreCase);
		}

		private static void Delete(string file, Predicate<string[]> match)
		{
			List<string[]> rows = Read(file);
			rows.RemoveAll(match);
			Write(file, rows);
		}

		private static List<string[]> Read(string file)
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t')).ToList() : new List<string[]>();
		}

		private static void Write(string file, IEnumerable<string[]> rows)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(file, rows.Select(row => string.Join("\t", row)).ToArray());
		}

		// A local call has nothing to wait for: the work is done at once, and the callback is told at once.
		private static IAsyncResult Begin<T>(Func<T> work, AsyncCallback callback, object asyncState)
		{
			TaskCompletionSource<T> call = new TaskCompletionSource<T>(asyncState);
			try
			{
				lock (sync)
				{
					call.SetResult(work());
				}
			}
			catch (Exception e)
			{
				call.SetException(e);
			}
			if (callback != null) callback(call.Task);
			return call.Task;
		}

		private static T End<T>(IAsyncResult asyncResult)
		{
			return ((Task<T>) asyncResult).GetAwaiter().GetResult();
		}
		#endregion
	}
}
