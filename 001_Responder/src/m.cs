/*
 * Starts and stops a single-instance Windows Forms autoresponder and keeps its shared objects in
 * static fields that other code reads. Main hooks the exception handlers and refuses a second
 * running copy through a named mutex and a locked file. It then loads settings and registration,
 * and Start builds the log database, dialogs, autoresponder lists, DNS, mailer and database
 * connections in a fixed order before the main form runs. When the form closes or startup throws,
 * Stop saves settings and both autoresponder lists and stops the mailer. Folders and FileNames
 * compute the data paths and create the folders on first use, and UISettings persists window
 * layout.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using ADODB;
using JRO;
using DevExpress.UserSkins;
using DevExpress.Skins;
using Common;
using Network;
using Network.DNS;
using Network.SMTP;

namespace Responder
{
	/// <summary>
	/// Static holder of application-wide objects. Most fields are filled in by Main and Start, so
	/// those stay null until those have run.
	/// </summary>
	public class m
	{
		public const SerializationType SerializationTypeConst = SerializationType.Binary;
		public static Settings Settings;
		public static Common.Registration Registration;
		public static Autoresponders Autoresponders;
		public static Autoresponders FollowupAutoresponders;
        public static Templates Templates;
		public static Charsets Charsets;
		public static Common.Log Log;
		public static Common.Databases Databases;
		public static Common.DBConnectionsManager DbCnManager;
		public static Common.SendingResults SendingResults;
        
        /// <summary>
        /// Registry key path passed to Registration and to WebReports.StartSendReports.
        /// </summary>
        public static string HKEY = @"SOFTWARE\SelveLix Inc\Live Email Autoresponder";
		public static string HomePage = "http://www.vendor-site.example/email_autoresponder.html";
		public static string HelpDirUrl = "http://www.vendor-site.example/help/email_autoresponder/";
		public static string HelpPage = HelpDirUrl + @"index.html";
		public static string FAQPage = HelpDirUrl + @"faq.html";
		public static string QuickSetupPage = HelpDirUrl + @"index.html#Getting-Started";
		public static string BuyNowPage = "http://www.vendor-site.example/order/order.html";
        public static string SupportEmail = "support@vendor-site.example";
        public static string TrackingDomain = "tracking.vendor-site.example";
       
        /// <summary>
        /// Jet connection string whose {0} is replaced by a database file path; Start builds
        /// cnstringLog from it with FileNames.Log.
        /// </summary>
        public static string cnstringTemplate = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}";
		public static string cnstring;
        public static string cnstringLog;
        public static ConnectionClass cn;
        public static ConnectionClass cnLog;
		public static CustomFields CustomFields;
		public static CustomFieldDlg CustomFieldDlg = new CustomFieldDlg();
		public static CustomFieldValueDlg CustomFieldValueDlg = new CustomFieldValueDlg();
		public static WaitDlg waitDlg;
		public static MainForm MainForm;
		public static MainErrorDlg MainErrorDlg;
		public static SettingsDlg settingsDlg;
		public static EmailMessageDlg EmailMessageDlg;
		public static FromsDlg FromDlg;
		public static AutoresponderWizard AutoresponderWizard;
        public static ApplicationUpdateData ApplicationUpdateData;
        public static Thread MainThread;
		public static DnsResolver DnsResolver;
        public static RelayMailer Mailer;
        public static TrackProxy TrackProxy;

        public static string EditionName;

        /// <summary>
        /// Set by CheckRegistration: 100 for an unregistered copy, 1000000000 when registered.
        /// </summary>
        public static int EmailsPerSessionLimit;

        public static bool Minimize = false;

        public static ConnectionClass cnoum = new ConnectionClass();

		public static string compactcnstring;
		public static string lndatacnstring;
		public static string oumcnstring;
		public static string[] EmailFields = new string[] { "From", "To", "Subject", "Body" };
		public static string[] EmailFieldsFollowUp = new string[] { "From-Email", "From-Name" };
		public static Emails Inbox;
		public static Emails Processed;
		public static Emails Sent;
        public static UISettings UISettings;
        public static DBConnectionsManager DatabaseConnectionsManager;
		public static EmailEngine EmailEngine;

		public static Icon MainIcon;
		public static Icon StdDlgIcon;
		public static Icon WizardIcon;
		
		public static AccountDlg AccountDlg;
		public static DatabaseWizard DatabaseWizard;
		public static ConditionDlg ConditionDlg;
		public static ProcessedEmailDlg ProcessedEmailDlg;
		public static ProcessedEmailBox ProcessedEmailBox;
		public static ImportAccountsWizard ImportAccountsWizard;
		public static LogItemDlg LogItemDlg;
		public static ClearLogDlg ClearLogDlg;
		public static TableDlg TableDlg;
		public static TablesDlg TablesDlg;
		public static DatabaseExplorerDlg DatabaseExplorerDlg;
		public static AppliedRuleDlg AppliedRuleDlg;
		public static ClearEmailsDlg ClearEmailsDlg;
		public static SearchEmailsDlg SearchEmailsDlg;
		public static EmailsDlg EmailsDlg;
		public static SelectAccountsDlg SelectAccountsDlg;
		public static DBSerializer DBSerializer;

        /// <summary>
        /// Kept in static fields so the mutex handle and the open, locked stream stay referenced
        /// for the whole process; releasing them would drop the single-instance guard.
        /// </summary>
        static Mutex mutex;     
        static FileStream runningLock;

		public static void SendBugReport()
		{
			Network.SMTP.Reports.SendBugReport(Folders.Temp, FileNames.Log, FileNames.Settings);
		}

		/// <summary>
		/// Writes the message and description to error.txt in the temp folder as two lines, "Error:
		/// X" then "Message: Y", and passes that file to the report along with the log and settings
		/// files.
		/// </summary>
		public static void SendBugReport(string message, string description)
		{ 
			string errPath = Folders.Temp + "\\error.txt";
			string err = string.Format("Error: {0}\r\nMessage: {1}", message, description);
			TextFile.SaveToFile(errPath, err);
			Network.SMTP.Reports.SendBugReport(Folders.Temp, FileNames.Log, FileNames.Settings, errPath);
		}

		[STAThread]
		static void Main()
		{
			// The error dialog and report handlers are set up before anything else, so an
			// exception anywhere in startup already has a handler.
			MainErrorDlg = new MainErrorDlg();

            MainErrorDlg.handlerSendBugReport = new delegateSendBugReport(SendBugReport);
            MainErrorDlg.handlerSendWebBugReport = new delegateSendWebBugReport(WebReports.SendWebBugReport);

            Common.ExMgr.handlerSendAlertReport = new delegateSendWebBugReport(WebReports.SendWebBugReport);
Common.ExMgr.handlerSendErrorReport = new delegateSendWebBugReport(WebReports.SendWebBugReport);

            // Exceptions on the UI thread go to ExMgr.OnThreadException, and those on other
            // threads go to OnUnhandledException.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Common.ExMgr.OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Common.ExMgr.OnUnhandledException);

            try
			{
				Thread.CurrentThread.Name = "Main";
                MainThread = Thread.CurrentThread;

                bool isNewMutex;
                // Asks for initial ownership. isNewMutex is false when another process already
                // created a mutex with this name, and this process then does not own it.
                mutex = new System.Threading.Mutex(true, "Live Email Autoresponder", out isNewMutex);
                // Mono keeps a named mutex inside its process, so a lock on a file in the data
                // folder marks the running copy as well.
                runningLock = new FileStream(Folders.Data + "\\running.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    // Locks the first byte of running.lock. When another copy holds that lock, an
                    // IOException is thrown here, and it is treated the same as an existing mutex.
                    runningLock.Lock(0, 1);
                }
                catch (IOException)
                {
                    isNewMutex = false;
                }

                if (!isNewMutex)
                {
                    MessageBox.Show("Application is already running!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returning from inside the try leaves Main without reaching Stop, so a
                    // refused second copy saves nothing.
                    return;
                }

                // Settings must be loaded before CheckRegistration and Start, which read Settings
                // and its SMTP settings.
                Settings = Settings.Load(FileNames.Settings);

				Sender.smtpSettings = Settings.SMTPSettings;

				Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", HKEY);
				
				// The return value is ignored; the call only sets the session limit and the
				// edition name.
				CheckRegistration();

				// The wait dialog is shown before Start because Start compacts the log, opens
				// databases and starts the mailer before any form appears.
				waitDlg = new WaitDlg();
				waitDlg.Show();
				
				Start();

				// Skins are registered and form skinning enabled before MainForm is constructed,
				// so the form is created with skinning on.
				DevExpress.UserSkins.OfficeSkins.Register();
                DevExpress.UserSkins.BonusSkins.Register();
				SkinManager.EnableFormSkins();
                				
				MainForm = new MainForm();
                // Blocks until the main form closes; Stop then runs on this same thread.
                Application.Run(MainForm);
			}
			catch (Exception e)
			{
				// Any startup or run failure is shown here. Execution then falls through to Stop,
				// which saves only the parts that were created.
				MainErrorDlg.Open(e);
			}

			Stop();
        }

        public static void Start()
        {
			WebReports.StartSendReports(m.HKEY, m.Registration);

			ErrorDlg.handlerSendBugReport = new delegateSendBugReport(SendBugReport);

			// Clamps the thread count: with ThreadsCount 20 and MaxThreadsLimit 10, the value
			// becomes 10, and it is later written out by Settings.Save in Stop.
			if (Settings.SMTPSettings.ThreadsCount > Settings.SMTPSettings.MaxThreadsLimit)
			{
                Settings.SMTPSettings.ThreadsCount = Settings.SMTPSettings.MaxThreadsLimit;
			}

             // The log database must exist before it is opened below. CheckDatabase copies a
             // starting copy into place when it is absent; it is compacted while it is not open.
             CheckDatabase();
             // Runs before the log connection opens, because compaction renames the log file.
             DatabaseMaintenance();

            try
            {
                cnstringLog = string.Format(cnstringTemplate, FileNames.Log);
                cnLog = new ConnectionClass();
                cnLog.Open(cnstringLog, "", "", -1);
                
            }
            catch (Exception e)
            {
                // On failure only an error is reported. Startup continues, and the Log below is
                // built on cnLog anyway.
                ExMgr.Error("Can not open log file.", e);
            }
           
			Log = new Common.Log(cnLog, "Log");
			// Log.Clear is given a 30-day TimeSpan on each start.
			Log.Clear(new TimeSpan(30, 0, 0, 0));

			// From here on, ExMgr writes errors to the log through ThreadSafeAdd; Stop removes
			// this handler.
			ExMgr.handlerWriteToLog += new delegateWriteToLog(Log.ThreadSafeAdd);

			// Each dialog is made once here and kept in a static field for reuse, so all of them
			// exist before MainForm is created.
			FromDlg = new FromsDlg();
			settingsDlg = new SettingsDlg();
			ConditionDlg = new ConditionDlg();
			ProcessedEmailDlg = new ProcessedEmailDlg();
			ProcessedEmailBox = new ProcessedEmailBox();
			ImportAccountsWizard = new Common.ImportAccountsWizard();
			AccountDlg = new AccountDlg();
			SelectAccountsDlg = new SelectAccountsDlg();
			AutoresponderWizard = new AutoresponderWizard();
			AppliedRuleDlg = new AppliedRuleDlg();
			ClearEmailsDlg = new ClearEmailsDlg();
			SearchEmailsDlg = new SearchEmailsDlg();
			EmailsDlg = new EmailsDlg();
			
			Charsets = new Charsets();
			
			Autoresponders = Responder.Autoresponders.Deserialize(FileNames.Autoresponders);
			FollowupAutoresponders = Responder.Autoresponders.Deserialize(FileNames.FollowupAutoresponders);
			Autoresponders.Init();
			FollowupAutoresponders.Init();

			DeleteTrashDirectories();

            Templates = new Templates();
            Templates.Init();

			DnsResolver = new DnsResolver();

			// With DnsFromTcpIp set, the settings take the resolver's first two servers; otherwise
			// the resolver is given the two servers configured in the settings.
			if (Settings.SMTPSettings.DnsFromTcpIp)
			{
				Settings.SMTPSettings.PrimaryDNS = DnsResolver.DnsServers[0];
				Settings.SMTPSettings.SecondaryDNS = DnsResolver.DnsServers[1];
			}
			else
			{
				DnsResolver.DnsServers = new[] { Settings.SMTPSettings.PrimaryDNS, Settings.SMTPSettings.SecondaryDNS };
			}

			// The mailer is started and then configured with the SMTP settings, after the DNS
			// servers have been settled above.
			TrackProxy = new TrackProxy();
			TrackProxy.Init();
            Mailer = new RelayMailer();
			Mailer.Start();

			Mailer.Setup(Settings.SMTPSettings);
            
            EmailEngine = new EmailEngine();

			UISettings = Responder.UISettings.Deserialize();
			SendingResults = new SendingResults();

            // Each database listed in databases.bin gets a connection in DbCnManager, in list
            // order.
            DbCnManager = new DBConnectionsManager();
            Databases = Common.Databases.Deserialize(FileNames.Databases);

            for (int i = 0; i < Databases.Count; i ++)
            {
                DbCnManager.Open(Databases[i]);
            }
     
            // The contact-list code works from these static references, so they are assigned
            // before the contacts database is opened below.
            StaticCommon.SendingResults = SendingResults;
            ContactLists.StaticLists.DatabaseManager = DbCnManager;
            ContactLists.StaticLists.SendingResults = SendingResults;
			ContactLists.StaticLists.Databases = Databases;
			// Records the main thread's culture as it is at startup.
			ContactLists.StaticLists.cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

			// Unsubscribing from contact lists (UnsubscribeDlg) works on the shared contacts database in Folders.Database.
			ContactLists.ContactsDatabases contactsDatabases = ContactLists.ContactsDatabases.Deserialize(Folders.Database + "\\ContactsDatabases.bin");
			contactsDatabases.Open(Folders.Database, "ContactsDatabases.bin");
			new ContactLists.Lists().Open(contactsDatabases.Current);
        }

		/// <summary>
		/// Called once at exit from Main, whether the form closed normally or startup threw. Each
		/// part is checked for null because startup may have stopped before creating it.
		/// </summary>
		public static void Stop()
		{
			try
			{	
				// This unhooks the log writer first, so errors raised while saving below are not
				// written to the log. Log is null when the start failed before it was made.
				if (Log != null)
					ExMgr.handlerWriteToLog -= new delegateWriteToLog(Log.ThreadSafeAdd);
				
				if (Settings != null)
				{
					// Saving here also stores the LastCompact date and any thread count clamped
					// during Start.
					Settings.Save();
				}

				if (Autoresponders != null)
				{
					Autoresponders.Serialize();
				}

				if (FollowupAutoresponders != null)
				{
					FollowupAutoresponders.Serialize();
				}

				if (Mailer != null)
				{
					// The mailer stops last, after both lists are saved.
					Mailer.Stop();
				}
			}
			catch (System.Exception e)
			{
                // A failure in any step is reported and skips the steps after it.
                ExMgr.Alert(e);
			}
		}

		/// <summary>
		/// Sets the per-session send limit and the edition name from Registration.Registered; it
		/// returns true in both branches.
		/// </summary>
		public static bool CheckRegistration()
		{
            if (Registration.Registered)
            {
                EmailsPerSessionLimit = 1000000000;
                EditionName = "Email Autoresponder Professional";
            }
            else
            {
                EmailsPerSessionLimit = 100;
                EditionName = "Email Autoreponder Free";
            }

			return true;
		}
        
		/// <summary>
		/// Shows the registration dialog for the shared Registration object and returns true.
		/// CheckRegistration is not called again here.
		/// </summary>
		public static bool Register()
		{
			var rdlg = new RegistrationDlg();
			rdlg.Open(Registration);
			rdlg.Close();
			
			return true;
		}

		/// <summary>
		/// Creates the data folder if needed. When the log file is missing, it copies in the log
		/// shipped in the program's data folder, or failing that log_old.mdb.
		/// </summary>
		public static void CheckDatabase()
		{
			try
			{
				if (!Directory.Exists(Folders.Data))
				{
                    Directory.CreateDirectory(Folders.Data);
				}

                // log_old.mdb is the name CompactDatabase gives the previous log when it swaps in
                // a compacted copy, so it serves as the fallback source.
                string IncompatibleDB = Folders.Data + "\\log_old.mdb";
                string SourceDB = Application.StartupPath + "\\data\\log.mdb";    

                if (!File.Exists(FileNames.Log))
				{
                    if (File.Exists(SourceDB))
                    {
                        File.Copy(SourceDB, FileNames.Log);
                    }
                    else if (File.Exists(IncompatibleDB))
                    {
                        File.Copy(IncompatibleDB, FileNames.Log);
                    }
				}
			}
			catch (System.Exception e)
			{
                // Errors are reported and startup continues, so the log may still be missing when
                // Start opens it.
                ExMgr.Alert(e);
			}
		}

		/// <summary>
		/// Compacts only when the last compaction date plus 7 days is before today: if the last
		/// compaction was on day 10, day 17 skips and day 18 compacts. The new date persists only
		/// when Stop later saves Settings.
		/// </summary>
		public static void DatabaseMaintenance()
		{
			DateTime lastcompact = Settings.LastCompact.Date;
			
			if (lastcompact.AddDays(7) < DateTime.Now.Date)
			{
				Settings.LastCompact = DateTime.Now.Date;

				CompactDatabase(FileNames.Log);
			}
		}

		/// <summary>
		/// Compacts a Jet database through a side file and a rename swap. For log.mdb it writes
		/// log_compacted.mdb, renames log.mdb to log_old.mdb and the compacted file to log.mdb. The
		/// old copy stays until the next compaction replaces it.
		/// </summary>
		public static void CompactDatabase(string dbFileName)
		{
			if (!File.Exists(dbFileName))
			{
                return;
			}

			string prov = "Provider=Microsoft.Jet.OLEDB.4.0";
			
			string name = Path.GetFileNameWithoutExtension(dbFileName);

			string dir = Path.GetDirectoryName(dbFileName);

			// The .ldb is Jet's lock file for this database. It is deleted first; a failed delete
			// is reported, but compaction is still tried.
			string ldbFile = dir + "\\" + name + ".ldb";
			
			if (File.Exists(ldbFile)) 
			{
				try
				{
					File.Delete(ldbFile);
				}
                catch (System.Exception e)
                {
                    ExMgr.Alert(e);
				}
			}

			string compactFileName = dir + "\\" + name + "_compacted.mdb";

			string oldFileName = dir + "\\" + name + "_old.mdb";

			string scnstring = prov + "; Data Source=" + dbFileName;
			string dcnstring = prov + "; Data Source=" + compactFileName;

			try
			{
				var je = new JetEngine();

				// A compacted file left over from an earlier run is removed first, since JRO will
				// not compact into an existing file.
				if (File.Exists(compactFileName)) 
				{
					File.Delete(compactFileName);
				}

				je.CompactDatabase(scnstring, dcnstring);

				// The swap happens only if the engine produced the output file; otherwise the
				// original is left in place.
				if (File.Exists(compactFileName))
				{
					if (File.Exists(oldFileName))
					{
						File.Delete(oldFileName);
					}

					File.Move(dbFileName, oldFileName);
					File.Move(compactFileName, dbFileName);
				}
			}
            catch (System.Exception e)
            {
                ExMgr.Alert(e);
            }
			finally
			{
				// Whatever failed above, the database name must exist afterwards. If it is
				// missing, the old copy is restored first, or else the compacted one is moved in.
				try
				{
					if (!File.Exists(dbFileName))
					{
						if (File.Exists(oldFileName))
						{
							File.Move(oldFileName, dbFileName);
						}
						else if (File.Exists(compactFileName))
						{

							File.Move(compactFileName, dbFileName);
						}
					}
				}
                catch (System.Exception e)
                {
                    ExMgr.Alert(e);
                }
			}
		}

		/// <summary>
		/// Deletes each folder under Folders.Autoresponders whose name parses as an ID that matches
		/// no regular or follow-up autoresponder. A folder whose name is not a number throws in
		/// Convert.ToInt32 and is reported and kept, not deleted. This must run after both
		/// autoresponder lists are loaded, or every numbered folder would be removed. While a list
		/// that could not be read is kept as .bak (Autoresponders.Deserialize), nothing is deleted,
		/// as a folder may be one of that list's autoresponders.
		/// </summary>
		public static void DeleteTrashDirectories()
		{
			try
			{
				if (File.Exists(FileNames.Autoresponders + ".bak") || File.Exists(FileNames.FollowupAutoresponders + ".bak"))
					return;
				DirectoryInfo di = new DirectoryInfo(Folders.Autoresponders);
				var dirs = di.GetDirectories();

				for (int i = 0; i < dirs.Length; i ++)
				{
					try
					{					
						bool valid = false;
						// A folder named "12" parses to 12. A name like "abc" throws here and goes
						// to the per-folder catch.
						int id = Convert.ToInt32(dirs[i].Name);

						for (int j = 0; j < Autoresponders.Count; j++)
						{
							try
							{
								if (Autoresponders[j].ID == id)
								{
									valid = true;
									break;
								}
							}
                            catch (System.Exception e)
                            {
                                ExMgr.Alert(e);
                            }
						}

						if (!valid)
						{
							for (int j = 0; j < FollowupAutoresponders.Count; j++)
							{
								try
								{
									if (FollowupAutoresponders[j].ID == id)
									{
										valid = true;
										break;
									}
								}
                                catch (System.Exception e)
                                {
                                    ExMgr.Alert(e);
                                }
							}							
						}

						if (!valid)
						{
							// The recursive delete removes the folder together with everything
							// inside it.
							Directory.Delete(dirs[i].FullName, true);
						}
					}
                    catch (System.Exception e)
                    {
                        // A failure on one folder is reported, and the loop moves on to the next
                        // folder.
                        ExMgr.Alert(e);
                    }
				}
			}
            catch (System.Exception e)
            {
                ExMgr.Alert(e);
            }
		}
	}

	/// <summary>
	/// Static paths under the user's ApplicationData folder. The static constructor runs before the
	/// first access to any of these fields, so the folders it creates exist before a path is used.
	/// </summary>
	public class Folders
	{
		public static string CommonProgramFiles;
		public static string Database;
		public static string Data;
		public static string Temp;
		public static string Autoresponders;
		public static string Templates;
        public static string EmailPreview;
        public static String DB;
        
        static Folders()
		{
            
            CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);

            Database = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LiveSoftware\Database";
            Data = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LiveSoftware\EmailAutoresponder";
            Temp = Data + @"\Temp";
            Autoresponders = Data + @"\autoresponders";
            EmailPreview = Data + @"\EmailView";
            Templates = Data + @"\Templates";
			
            // CreateDirectory also creates missing parent folders, so creating Autoresponders
            // before Data still works.
            if (!Directory.Exists(Database))
			{
				Directory.CreateDirectory(Database);
			}			
            
            if (!Directory.Exists(Autoresponders))
            {
                Directory.CreateDirectory(Autoresponders);
            }

            if (!Directory.Exists(Data))
			{
				Directory.CreateDirectory(Data);
			}
            
            if (!Directory.Exists(Temp))
			{
				Directory.CreateDirectory(Temp);
			}
    
            if (!Directory.Exists(Templates))
            {
                Directory.CreateDirectory(Templates);
            }

            if (!Directory.Exists(EmailPreview))
            {
                Directory.CreateDirectory(EmailPreview);
            }

		}

	}

	/// <summary>
	/// Paths of the program's own files. The initializers that read Folders fields run its static
	/// constructor first, so those folders exist; the rest sit under the program's startup folder.
	/// </summary>
	public class FileNames
	{
		public static string Log = Folders.Data + @"\log.mdb"; 
		public static string AutoresponderDBTemplate = Application.StartupPath + @"\data\Autoresponder.mdb";
        public static string Databases = Folders.Data + @"\databases.bin";
        public static string Settings = Folders.Data + @"\settings.ini";
		public static string Autoresponders = Folders.Data + @"\Autoresponders.bin";
		public static string FollowupAutoresponders = Folders.Data + @"\FollowupAutoresponders.bin";
		public static string UISettings = Folders.Data + @"\UISettings.bin";
		public static string EmailPreviewHtml = Folders.EmailPreview + @"\Email.html";
        public static string SendingResultsXml = Application.StartupPath + @"\data\SendingResults.Xml";
        public static string Help = Application.StartupPath + @"\help.chm";
	}

	/// <summary>
	/// A second set of paths, all under the startup folder's Data subfolder apart from Help. DB,
	/// CompactDB and OptOutDB are not set here.
	/// </summary>
	public class Files
	{
		public static string DB;
		public static string CompactDB;
		public static string OptOutDB;

		public static string Settings = Application.StartupPath + "\\Data\\Settings.ini";
		public static string Help = Application.StartupPath + "\\Autoresponderchm";
		public static string Rules = Application.StartupPath + "\\Data\\Rules.bin";
        public static string Autoresponders = Application.StartupPath + "\\Data\\Autoresponders.bin";
		public static string Unsubscribers = Application.StartupPath + "\\Data\\Unsubscribers.bin";
        public static string Databases = Application.StartupPath + "\\Data\\Databases.bin";
        public static string Accounts = Application.StartupPath + "\\Data\\Accounts.bin";
		public static string CustomFields = Application.StartupPath + "\\Data\\CustomFields.bin";
		public static string CustomFieldsForRules = Application.StartupPath + "\\Data\\CustomFieldsForRules.bin";
        public static string SendingResults = Application.StartupPath + "\\Data\\SendingResults.xml";
	}

	/// <summary>
	/// Window layout, saved by BinarySerializer to FileNames.UISettings; the Serializable attribute
	/// lets binary serialization accept the type.
	/// </summary>
	[Serializable()]
	public class UISettings
	{
		
		/// <summary>
		/// True for a freshly made object, which is what Deserialize returns when nothing is read
		/// back.
		/// </summary>
		public Boolean Defaults = true;
		
		public Size Size;
		public Point Location;
		public int SplitterPos;
		public int InboxSplitterPos;
		public int ProcessedSplitterPos;
		public int LogSplitterPos;
		public int[] EmailsWidth;
		public int[] RulesWidth;
		public int[] LogWidth;
		public int[] AccountsWidth;
		public int[] DatabasesWidth;
		public int[] CampaignsWidth;
		public int[] CustomFieldsWidth;

		public void Serialize()
		{
			Common.BinarySerializer.Serialize(FileNames.UISettings, this);
		}

		/// <summary>
		/// A null from the serializer yields a new object with Defaults true, zero sizes and
		/// positions, and null width arrays.
		/// </summary>
		public static UISettings Deserialize()
		{
			UISettings settings = (UISettings)Common.BinarySerializer.Deserialize(FileNames.UISettings);

			if (settings == null)
			{
				settings = new UISettings();
			}

			return settings;
		}

		
	}
}
