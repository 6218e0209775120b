/*
 * Runs the mail cycle for every checked autoresponder on a worker thread started through the
 * progress dialog. POP3 accounts are read into each Inbox, each inbox mail is classified and
 * answered, followup contacts get their next scheduled message, and unsent mail in Outgoing is
 * retried or dropped. Every reply is queued on m.Mailer and also stored in Outgoing under a random
 * SUID; OnSent, called from the mailer's threads, finds it by that SUID and moves it to Sent on an
 * SMTP 250 reply. Classification writes a Processed code on each Inbox row, and MoveProcessed then
 * files the rows into Processed, Loop or Bounce. Work on the recordsets is serialized by locking
 * this engine, and grid and log updates are marshalled to the UI thread with Invoke.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Threading;
using System.Text;
using System.Windows.Forms;

using Common;
using Common.Data;
using Network.SMTP;
using Network.POP3;
using CDO;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;


using ADODB;
using ADODBComponents;
using Network;

namespace Responder
{
    public class EmailEngine
    {
        /// <summary>
        /// Selects which halves of Process run: all does both, receive only loads mail from the
        /// accounts, and process only handles inbox, contacts and outgoing.
        /// </summary>
        enum processmode
        {
            all = 0,
            receive,
            process
        }

        /// <summary>
        /// Text of the current run's log, replaced by InitLog at the start of each run and saved to
        /// m.Log when the run ends.
        /// </summary>
        public StringBuilder Log;

        public static System.Threading.Thread LoadEmailsThread = null;
        public static ThreadStart LoadEmailsThreadStart = null;
        public static Thread ProcessEmailsThread = null;
        public static ThreadStart ProcessEmailsThreadStart = null;

        public static Thread RunLoadEmailsThread = null;
        public static ThreadStart RunLoadEmailsThreadStart = null;
        public static Thread RunProcessEmailsThread = null;
        public static ThreadStart RunProcessEmailsThreadStart = null;
        /// <summary>
        /// Each Start method returns without starting a run while this refers to a live thread.
        /// </summary>
        public static Thread RunThread = null;
        public static ThreadStart RunLoadAndProcessThreadStart = null;
        public static Thread GenerateThread = null;

        /// <summary>
        /// Static and shared by all instances; each constructor replaces it with a new dialog.
        /// </summary>
        public static ProgressDlg ProgressDlg = null;

        private bool LimitExceeded = false;

        /// <summary>
        /// Callable from the worker thread: Invoke runs WriteToLog_ on the dialog's thread and
        /// waits for it, so log lines appear in the order they are written.
        /// </summary>
        public void WriteToLog(string text)
        {
            try
            {
                ProgressDlg.Invoke(new VoidStringDelegate(WriteToLog_), new object[] { text });
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }

        private void WriteToLog_(string text)
        {
            try
            {
                Log.Append(text);
                ProgressDlg.textBoxLog.Text += text;
                // Selects the text just appended and scrolls to it; with 10 characters already
                // shown and 4 appended, the length is 14 and the selection starts at 10 and covers
                // 4.
                ProgressDlg.textBoxLog.SelectionStart = ProgressDlg.textBoxLog.Text.Length - text.Length;
                ProgressDlg.textBoxLog.SelectionLength = text.Length;
                ProgressDlg.textBoxLog.ScrollToCaret();
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }

        /// <summary>
        /// Binds the three run entry points and hooks OnSent to the mailer, so completed sends are
        /// reported to this instance.
        /// </summary>
        public EmailEngine()
        {
            RunLoadEmailsThreadStart = new ThreadStart(RunLoadEmails);
            RunProcessEmailsThreadStart = new ThreadStart(RunProcessEmails);
            RunLoadAndProcessThreadStart = new ThreadStart(RunLoadAndProcess);
            ProgressDlg = new ProgressDlg();
            m.Mailer.MessageSent +=new SMTPTaskEvent(OnSent);
        }

        /// <summary>
        /// Starts a full receive-and-process run on the dialog unless a run is already alive.
        /// </summary>
        public void StartLoadAndProcess()
        {
            try
            {
                if (RunThread != null)
                {
                    if (RunThread.IsAlive)
                    {
                        return;
                    }
                }                                

                ProgressDlg.Start(RunLoadAndProcessThreadStart, "Load & Process");
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Same guard as StartLoadAndProcess; this run only fetches mail into the inboxes.
        /// </summary>
        public void StartLoad()
        {
            try
            {
                if (RunThread != null)
                {
                    if (RunThread.IsAlive)
                    {
                        return;
                    }
                }                

                ProgressDlg.Start(RunLoadEmailsThreadStart, "Load");
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Same guard; this run works on mail already in the inboxes and on Outgoing, without
        /// contacting POP3 servers.
        /// </summary>
        public void StartProcess()
        {
            try
            {
                if (RunThread != null)
                {
                    if (RunThread.IsAlive)
                    {
                        return;
                    }
                }

                ProgressDlg.Start(RunProcessEmailsThreadStart, "Process");
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Called first by every run, so each run's log starts empty.
        /// </summary>
        private void InitLog()
        {
            Log = new StringBuilder();
            ProgressDlg.LogValueTS = "";
        }

        /// <summary>
        /// The order matters. SMTP settings are applied before Process queues sends. MoveProcessed
        /// relies on the Processed codes set during Process. The tables are requeried after the
        /// move, and the sends are waited for before the grids are reloaded, so the grids show the
        /// sent and moved rows. The log is saved before the dialog is hidden.
        /// </summary>
        private void RunLoadAndProcess()
        {
            InitLog();

            m.Mailer.Setup(m.Settings.SMTPSettings);
            Process(processmode.all);
            SafeMoveProcessed();
            
            SafeRefreshTables();
            m.Mailer.Wait();
            m.MainForm.SafeRefreshMailAndContacts();
            m.Log.ThreadSafeAdd("Email Engine", "Load & Process mail", Log.ToString());
            SafeProgressHide();
        }
        
        /// <summary>
        /// No move and no Mailer wait, since nothing is classified or sent; newly loaded mail stays
        /// in Inbox until a process run classifies it.
        /// </summary>
        private void RunLoadEmails()
        {
            InitLog();
            Process(processmode.receive);
            SafeRefreshTables();
            m.MainForm.SafeRefreshMailAndContacts();
            m.Log.ThreadSafeAdd("Email Engine", "Load mail", Log.ToString());
            SafeProgressHide();
        }

        /// <summary>
        /// Same steps as RunLoadAndProcess without loading and without calling m.Mailer.Setup.
        /// </summary>
        private void RunProcessEmails()
        {
            InitLog();
            Process(processmode.process);
            SafeMoveProcessed();
            SafeRefreshTables();
            m.Mailer.Wait();
            m.MainForm.SafeRefreshMailAndContacts();
            m.Log.ThreadSafeAdd("Email Engine", "Process mail", Log.ToString());
            SafeProgressHide();
        }

        /// <summary>
        /// Marshals the close to the main form's thread; it is the last step of every run.
        /// </summary>
        private void SafeProgressHide()
        {
            m.MainForm.Invoke(new MainForm.OnUpdateDelegate(ProgressDlgHide));
        }
        private void ProgressDlgHide()
        {
            // Close, not Hide: under Mono a modal dialog ended by Hide leaves its owner disabled.
            // A closed modal dialog is only hidden, and its Load starts the next run.
            ProgressDlg.Close();
        }

        private void SafeMoveProcessed()
        {
            // OnSent, on the mailer's threads, works the same connections.
            lock (this)
            {
                m.MainForm.Invoke(new MainForm.OnUpdateDelegate(MoveProcessed));
            }
        }
        /// <summary>
        /// Files the inbox of every autoresponder, simple and followup alike, whether or not it is
        /// checked; it runs on the UI thread through SafeMoveProcessed.
        /// </summary>
        private void MoveProcessed()
        {
            for( int i = 0; i < m.Autoresponders.Count; i++ )
            {
                Autoresponder autoresponder = m.Autoresponders[i];
                MoveProcessed(autoresponder);            
            }
            for (int i = 0; i < m.FollowupAutoresponders.Count; i++)
            {
                Autoresponder autoresponder = m.FollowupAutoresponders[i];
                MoveProcessed(autoresponder);
            }
        }
        /// <summary>
        /// Copies rows by Processed code (1 to Processed, 2 to Loop, 3 to Bounce) and only then
        /// deletes every row with a code above 0. Rows with code 0 stay in Inbox and are classified
        /// again by the next run. The INSERT ... SELECT * form needs the four tables to have the
        /// same columns in the same order.
        /// </summary>
        private void MoveProcessed(Autoresponder autoresponder)
        {    
            //move to processed
            DBTools.Execute(autoresponder.cn, "INSERT INTO Processed SELECT * FROM Inbox WHERE Processed = 1");
            DBTools.Execute(autoresponder.cn, "INSERT INTO Loop SELECT * FROM Inbox WHERE Processed = 2");
            DBTools.Execute(autoresponder.cn, "INSERT INTO Bounce SELECT * FROM Inbox WHERE Processed = 3");
            // Must stay after the three inserts, or rows would be removed before they are copied.
            DBTools.Execute(autoresponder.cn, "DELETE FROM Inbox WHERE Processed > 0");
        }

        private void SafeRefreshTables()
        {
            // OnSent, on the mailer's threads, adds to the Sent recordsets that this requeries.
            lock (this)
            {
                m.MainForm.Invoke(new MainForm.OnUpdateDelegate(RefreshTables));
            }
        }
        /// <summary>
        /// Requeries all five recordsets of every autoresponder, so the in-memory views match the
        /// tables changed by SQL in MoveProcessed and by OnSent.
        /// </summary>
        public void RefreshTables()
        {
            for( int i = 0; i < m.Autoresponders.Count; i++ )
            {
                Autoresponder autoresponder = m.Autoresponders[i];
                autoresponder.Inbox.Requery();
                autoresponder.Processed.Requery();
                autoresponder.Bounce.Requery();
                autoresponder.Loop.Requery();
                autoresponder.Sent.Requery();
            }
            for (int i = 0; i < m.FollowupAutoresponders.Count; i++ )
            {
                Autoresponder autoresponder = m.FollowupAutoresponders[i];
                autoresponder.Inbox.Requery();
                autoresponder.Processed.Requery();
                autoresponder.Bounce.Requery();
                autoresponder.Loop.Requery();
                autoresponder.Sent.Requery();
            }
        }

        /// <summary>
        /// Checks the trial limit once, then walks simple and then followup autoresponders,
        /// skipping unchecked ones. Simple autoresponders get no ProcessContacts step, so only
        /// followup ones send scheduled messages. The whole walk holds the engine lock, so OnSent
        /// calls for sends queued during the walk wait until it ends.
        /// </summary>
        private void Process(processmode mode)
        {
            LimitExceeded = false;
            // In trial mode the run stops here once the stored count of loaded messages has
            // reached m.EmailsPerSessionLimit.
            if (IsLimitExceeded())
            {
                Dialogs.ThreadSafeInformation(ProgressDlg, string.Format("Please register the product for the full functionality."));
                return;
            }

            lock (this)
            {
                // One catch covers both loops, so an exception escaping an autoresponder's step
                // ends the walk for all autoresponders after it; the steps themselves catch most
                // of their own errors.
                try
                {

                    // autoresponders:
                    WriteToLog("Autoresponders:\r\n");
                    for (int a = 0; a < m.Autoresponders.Count; a++)
                    {
                        Autoresponder autoresponder = m.Autoresponders[a];
                        if (autoresponder.Checked)
                        {
                            // Index a is zero-based and also counts unchecked autoresponders, so
                            // the numbers in the log can have gaps.
                            WriteToLog(string.Format("{0}. \"{1}\"\r\n", a, autoresponder.Name));
                            if (mode == processmode.all || mode == processmode.receive)
                            {
                                LoadEmails(autoresponder);
                            }
                            if (mode == processmode.all || mode == processmode.process)
                            {
                                ProcessAutoresponder(autoresponder);
                                ProcessOutgoing(autoresponder);
                            }
                            WriteToLog("\r\n");
                        }
                    }

                    // followup autoresponders:
                    WriteToLog("Followup autoresponders:\r\n");
                    for (int a = 0; a < m.FollowupAutoresponders.Count; a++)
                    {
                        Autoresponder autoresponder = m.FollowupAutoresponders[a];
                        if (autoresponder.Checked)
                        {
                            WriteToLog(string.Format("{0}. \"{1}\"\r\n", a, autoresponder.Name));
                            if (mode == processmode.all || mode == processmode.receive)
                            {
                                LoadEmails(autoresponder);
                            }
                            if (mode == processmode.all || mode == processmode.process)
                            {
                                ProcessAutoresponder(autoresponder);
                                ProcessContacts(autoresponder);
                                ProcessOutgoing(autoresponder);
                            }
                            WriteToLog("\r\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExMgr.Alert(ex);
                }
                finally
                {
                    SetStatus("Done");
                }
            }
        }
     
        /// <summary>
        /// True when the SUID is already stored in any of the four tables that loaded mail ends up
        /// in, so mail left on the server is not loaded twice. Single quotes are doubled so the
        /// value stays inside the SQL string literal; for example O'Neil becomes O''Neil.
        /// </summary>
        public bool IsInDB(ADODB.Connection cn, string SUID)
        {
            string safeSUID = SUID == null ? null : SUID.Replace("'", "''");
            int inbox = DBTools.GetCount(cn, string.Format("SELECT Count(*) FROM Inbox WHERE SUID ='{0}'", safeSUID));
            int processed = DBTools.GetCount(cn, string.Format("SELECT Count(*) FROM Processed WHERE SUID ='{0}'", safeSUID));
            int bounce = DBTools.GetCount(cn, string.Format("SELECT Count(*) FROM Bounce WHERE SUID ='{0}'", safeSUID));
            int loop = DBTools.GetCount(cn, string.Format("SELECT Count(*) FROM Loop WHERE SUID ='{0}'", safeSUID));
            return (inbox + processed + bounce + loop) > 0;
        }

        /// <summary>
        /// Reads every checked account of the autoresponder into its Inbox. LoadedCount is reset
        /// once here and not per account, so each account's log line shows the running total: 3
        /// mails from the first account and 2 from the second are logged as 3 messages and then 5
        /// messages.
        /// </summary>
        private void LoadEmails(Autoresponder autoresponder)
        {
            if (!autoresponder.Checked)
                return;

            autoresponder.LoadedCount = 0;

            // With no accounts the user is warned and the import wizard is opened on the dialog's
            // thread. A result other than OK skips this autoresponder, while OK goes on with
            // whatever accounts the wizard left.
            if (autoresponder.Accounts.Count == 0)
            {
                Dialogs.ThreadSafeWarning(ProgressDlg, "There is no emails accounts.");
                if ((DialogResult)ProgressDlg.Invoke(new Func<Accounts, DialogResult>(m.ImportAccountsWizard.Open), autoresponder.Accounts) != DialogResult.OK)
                    return;
            }

            for (int i = 0; i < autoresponder.Accounts.Count; i++)
            {
                Account account = autoresponder.Accounts[i];
                if (account.Checked)
                {
                    WriteToLog("   load emails... ");
                    ProgressDlg.MinimumTS = 0;
                    POP3Engine pop3engine = new POP3Engine(account.User, account.Password, account.Host, account.Port, account.UseSSL);
                    SetStatus("connect to host: " + account.Host);

                    bool signedIn = pop3engine.Signin();
                    if (signedIn)
                    {
                        ArrayList messagesToLoad = new ArrayList();
                        // SUIDs already in the database are filtered out before anything is
                        // downloaded.
                        foreach (MessageInfo messageInfo in pop3engine.Messages)
                        {
                            if (!IsInDB(autoresponder.cn, messageInfo.SUID))
                            {
                                messagesToLoad.Add(messageInfo);
                            }
                        }
                        ProgressDlg.MaximumTS = pop3engine.Messages.Count;
                        SetStatus("connected to " + pop3engine.Messages.Count.ToString());

                        string message = null;
                        for (int k = 0; k < messagesToLoad.Count; k++)
                        {
                            MessageInfo messageInfo = (MessageInfo)messagesToLoad[k];
                            ProgressDlg.ValueTS = autoresponder.LoadedCount;
                            SetStatus("receiving mail");

                            // check size of message
                            int emailSize = pop3engine.GetEmailSize(messageInfo.ID);
                            // Mail the server reports as over 1000000 bytes is skipped: it is not
                            // downloaded, not deleted from the server and not counted, so every
                            // later run finds it again.
                            if (emailSize > 1000000)
                            {
                                SetStatus("Message received");
                                continue;
                            }

                            POP3Engine.RetrieveMessageStatus status = pop3engine.RetrieveMessage(messageInfo.ID, ref message);
                            // Any retrieval failure ends this account's loop; mails not yet read
                            // stay on the server for the next run.
                            if (status != POP3Engine.RetrieveMessageStatus.Success) break;

                            // Deletion from the server comes only after a successful retrieval,
                            // and before the mail is stored in Inbox.
                            if (!account.LeaveMessagesOnServer)
                                pop3engine.DeleteMessage(messageInfo.ID);

                            SetStatus("message received");

                            if (status == POP3Engine.RetrieveMessageStatus.Success
                                || status == POP3Engine.RetrieveMessageStatus.MessageTooBig)
                            {
                                Email email = new Email();
                                email.Mime = message;
                                // The server's SUID is kept on the row so that IsInDB recognises
                                // this mail later.
                                email.SUID = messageInfo.SUID;

                                email.Account = autoresponder.Accounts[i].Name;
                                autoresponder.Inbox.Add(email);
                            }
                            autoresponder.LoadedCount++;
                            autoresponder.TotalLoadedCount++;
                            // This stored total is what IsLimitExceeded compares in trial mode.
                            m.Settings.MessagesProcessedCount++;
                        }
                        SetStatus("account done: " + account.Host);
                    }
                    else if (pop3engine.Pop3Reply.Message == null)
                    {
                        m.Log.ThreadSafeAdd("Account: " + account.Name, "Signin error", "");
                        SetStatus("Signin error");
                    }
                    else if (pop3engine.Pop3Reply.Message.Equals("Empty Mailbox"))
                    {
                        // An empty mailbox is not logged; only the status changes.
                        SetStatus("No mail");
                    }
                    else if (pop3engine.Pop3Reply.Message.Equals("Permission denied\r\n"))
                    {
                        // The reply must equal this text exactly, trailing CRLF included.
                        SetStatus("Login error");
                        m.Log.ThreadSafeAdd("Account: " + account.Name, "Permission denied", "");
                    }
                    else
                    {
                        m.Log.ThreadSafeAdd("Account: " + account.Name, "Error.", pop3engine.Pop3Reply.Message);
                        SetStatus("Login error");
                    }

                    // Quit is tried after every sign-in attempt, whether it succeeded or not; its
                    // errors are ignored, so the next account is still read.
                    try
                    {
                        if (pop3engine != null)
                            pop3engine.Quit();
                    }
                    catch
                    {
                    }
                    WriteToLog(string.Format("{0} messages\r\n", autoresponder.LoadedCount));
                }
            }
        }
        /// <summary>
        /// True only in trial mode once MessagesProcessedCount reaches m.EmailsPerSessionLimit; it
        /// also sets LimitExceeded.
        /// </summary>
        private bool IsLimitExceeded()
        {            
            if (m.Registration.IsTrial)
            {
                if (m.Settings.MessagesProcessedCount >= m.EmailsPerSessionLimit)
                {
                    LimitExceeded = true;
                    return true;
                }
            }            
            return false;
        }
        /// <summary>
        /// Classifies every Inbox row and writes its code back through the indexer, so that
        /// MoveProcessed can file it later. Rows left with code 0 by earlier runs are classified
        /// again. Each row has its own catch, so a failing mail is reported and the rest still run.
        /// ProcessedCount counts every code above 0, loops and bounces included.
        /// </summary>
        private void ProcessAutoresponder(Autoresponder autoresponder)
        {
            if (!autoresponder.Checked)
                return;

            WriteToLog("   process inbox... ");
            // Every per-run counter is reset here because SendMessage and ForwardMessage raise
            // SentCount and ForwardedCount while the inbox is worked.
            autoresponder.ProcessedCount = 0;
            autoresponder.BouncedCount = 0;
            autoresponder.LoopingCount = 0;
            autoresponder.SentCount = 0;
            autoresponder.ForwardedCount = 0;
            autoresponder.ResentOutgoingCount = 0;
            autoresponder.FolowupSentCount = 0;
            try
            {
                // The bar starts at 1 because the value set below is j + 1.
                ProgressDlg.MinimumTS = 1;
                ProgressDlg.MaximumTS = autoresponder.Inbox.RecordCount;
                for (int j = 0; j < autoresponder.Inbox.RecordCount; j++)
                {
                    try
                    {
                        Email email = autoresponder.Inbox[j];

                        ProgressDlg.ValueTS = j + 1;
                        int Processed = ProcessEmailInAutoresponder(autoresponder, email);
                        email.Processed = Processed;
                        autoresponder.Inbox[j] = email;

                        if (Processed > 0)
                        {
                            autoresponder.ProcessedCount++;
                            autoresponder.TotalProcessedCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExMgr.Alert(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
            WriteToLog(string.Format("{0} messages\r\n", autoresponder.ProcessedCount));
            if (autoresponder.BouncedCount > 0)
                WriteToLog(string.Format("      bounced: {0}\r\n", autoresponder.BouncedCount));
            if (autoresponder.LoopingCount > 0)
                WriteToLog(string.Format("      loop: {0}\r\n", autoresponder.LoopingCount));
            if (autoresponder.SentCount > 0)
                WriteToLog(string.Format("      sent: {0}\r\n", autoresponder.SentCount));
            if (autoresponder.ForwardedCount > 0)
                WriteToLog(string.Format("      forwarded: {0}\r\n", autoresponder.ForwardedCount));
        }

        /// <summary>
        /// Returns 0 when nothing applied, 1 for opt-in, opt-out or a mail just forwarded as
        /// unprocessed, 2 for a loop and 3 for a bounce. Loop takes precedence over bounce. An
        /// exception gives 0.
        /// </summary>
        private int ProcessEmailInAutoresponder(Autoresponder autoresponder, Email sourceEmail)
        {
            int processed = 0;
            try
            {
                Contact contact = null;

                // A mail counts as a loop when an enabled protection finds its header filled;
                // SendMessage and ForwardMessage set the same headers on the mail they send.
                bool isLooped = false;
                if (autoresponder.LoopingProtection.XLoop && sourceEmail.Message.XLoop.Length > 0)
                    isLooped = true;
                if (autoresponder.LoopingProtection.FEAXLoop && sourceEmail.Message.FEAXLoop.Length > 0)
                    isLooped = true;
                
                #region // process email

                bool isBounced = false;
                if (autoresponder.AdvancedOptions.ReturnedMessageHandling)
                {
                    isBounced = IsBounced(sourceEmail);
                }

                

                // Opt-in and opt-out are checked separately, so a mail matching both subscribes,
                // gets the reply and is then unsubscribed, all with code 1.
                if (!isLooped && !isBounced)
                {
                    if (autoresponder.OptInConditions.CheckUp(sourceEmail))
                    {
                        //Opt-In message received 
                        processed = 1;

                        #region // add contact
                        contact = new Contact();

                        // split e-mail and name
                        EmailTools.Recipient recipient = EmailTools.GetEmailAndName(sourceEmail.From);
                        contact.Email = recipient.Email;
                        contact.Name = recipient.Name;

                        contact.Active = true;
                        // An existing contact is not added again. The stored contact is then read
                        // back by address, so a returning subscriber is reactivated and restarted
                        // at FollowUp 1.
                        if (!autoresponder.Contacts.Exists(recipient.Email))
                        {
                            autoresponder.Contacts.Add(contact);
                        }

                        contact = autoresponder.Contacts.GetContactByEmail(contact.Email);
                        contact.Active = true;
                        // FollowUp 1 means Messages[0] is this immediate reply, and
                        // ProcessContacts sends Messages[1] next, one TimeInterval after LastSent.
                        contact.FollowUp = 1;
                        contact.LastSent = DateTime.Now;
                        autoresponder.Contacts.Update(contact);
                        #endregion

                        #region // send reply

                        CDO.Message messageToSend = new CDO.Message();
                        // The reply is a copy of the first message's MIME data, addressed to the
                        // sender and then passed through FillFieldsFromEmail with the incoming
                        // mail.
                        messageToSend.Data = autoresponder.Messages[0].Message.Data;
                        messageToSend.To = sourceEmail.From;
                        autoresponder.FillFieldsFromEmail(messageToSend, sourceEmail);

                        // This raises only the object handed to SendMessage; this method does not
                        // write it back, so the stored row keeps the 1 set above.
                        contact.FollowUp++;
                        SendMessage(messageToSend, 0, sourceEmail, autoresponder, contact);
                        
                        if (autoresponder.OptInResponseActions.Forward)
                        {
                            ForwardMessage(sourceEmail, 0, autoresponder.OptInResponseActions.ForwardTo, autoresponder);
                        }

                        if (autoresponder.OptInResponseActions.SendNew)
                        {
                            CDO.Message message = autoresponder.OptInResponseActions.NewMessages[0].Message;
                            message.To = autoresponder.OptInResponseActions.SendNewTo;
                            SendMessage(message, 0, sourceEmail, autoresponder, null);
                        }
                        #endregion
                    }

                    #region // opt-out message

                    // Opt-out is only checked for followup autoresponders that have it enabled.
                    if (autoresponder.Type == AutoresponderType.Followup && autoresponder.OptoutEnabled)
                        {
                            string email = EmailTools.GetEmail(sourceEmail.From);

                            if (autoresponder.OptoutConditions.CheckUp(sourceEmail))
                            {
                                //Opt-Out message received 
                                processed = 1;
                                autoresponder.Contacts.Unsubscribe(email);

                                if (autoresponder.OptOutResponseActions.Forward)
                                {
                                    ForwardMessage(sourceEmail, 0, autoresponder.OptOutResponseActions.ForwardTo, autoresponder);
                                }

                                if (autoresponder.OptOutResponseActions.SendNew)
                                {
                                    CDO.Message message = autoresponder.OptOutResponseActions.NewMessages[0].Message;
                                    message.To = autoresponder.OptOutResponseActions.SendNewTo;
                                    SendMessage(message, 0, sourceEmail, autoresponder, null);
                                }

                            }
                        }

                    #endregion
                }
                else if (isLooped)
                {
                    #region //loop
                    autoresponder.LoopingCount++;
                    autoresponder.TotalLoopingCount++;
                    processed = 2;
                    #endregion
                }
                else if (isBounced)
                {
                    #region //bounce
                    autoresponder.BouncedCount++;
                    autoresponder.TotalBouncedCount++;
                    processed = 3;
                    #endregion
                }

                // re-send all unprocessed messages
                if (autoresponder.AdvancedOptions.ForwardAllUnprocessedMessages == true && processed == 0)
                {
                    // Only code 0 qualifies, so loops, bounces and mail already handled by opt-in
                    // or opt-out are never forwarded here.
                    ForwardMessage(sourceEmail, 0, autoresponder.AdvancedOptions.ForwardAllUnprocessedMessagesTo, autoresponder);                    
                    // It is filed in Processed, so it is not forwarded again by the next run.
                    processed = 1;
                }
                

                #endregion
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
                // Code 0 leaves the mail in Inbox, so the next run tries it again.
                return 0;
            }
            return processed;
        }

        /// <summary>
        /// Walks the contacts table once and sends each active contact the message at index
        /// FollowUp when it is due. For example, with Messages.Count 3 and a one-day interval,
        /// after opt-in (FollowUp 1) a run a day later sends Messages[1] and sets FollowUp 2; a day
        /// after that Messages[2] goes and FollowUp becomes 3, and then the contact gets nothing
        /// more. Each contact has its own catch, so one failure does not stop the walk.
        /// </summary>
        private void ProcessContacts(Autoresponder autoresponder)
        {
            try
            {
                autoresponder.FolowupSentCount = 0;

                WriteToLog("   process contacts... ");

                ADODBComponents.AdoDynamicTable adoDynamicTable = autoresponder.Contacts.GetTable();
                while (!adoDynamicTable.EOF)
                {
                    try
                    {
                        Contact contact = autoresponder.Contacts.GetContact(adoDynamicTable);

                        // FollowUp below Messages.Count keeps the index used below in range.
                        if (contact.Active && contact.FollowUp < autoresponder.Messages.Count)
                        {
                            AutoresponderMessage autoresponderMessage = autoresponder.Messages[contact.FollowUp];

                            // The due time counts from LastSent, which OnSent also moves to the
                            // moment of a successful delivery.
                            DateTime TargetDate = contact.LastSent + autoresponderMessage.SchedulerTask.TimeInterval;

                            #region // send
                            if (TargetDate <= DateTime.Now)
                            {
                                CDO.Message message = new CDO.Message();
                                message.Data = autoresponderMessage.Message.Data;
                                message.To = contact.Email;

                                #region // fields replacement
                                // {Email} -> contact email (URL-encoded after the tracking address's email=),
                                // {Name} -> contact name, in the subject and the bodies rather than in the
                                // encoded MIME text, where a long line's break can split a field.
                                // Placeholders are field names in square brackets, taken from
                                // m.EmailFieldsFollowUp[0] and [1].
                                string fieldEmail = string.Format("[{0}]", m.EmailFieldsFollowUp[0]);
                                string fieldName = string.Format("[{0}]", m.EmailFieldsFollowUp[1]);
                                message.Subject = message.Subject.Replace(fieldEmail, contact.Email).Replace(fieldName, contact.Name);
                                message.TextBody = message.TextBody.Replace(fieldEmail, contact.Email).Replace(fieldName, contact.Name);
                                message.HTMLBody = message.HTMLBody.Replace("email=" + fieldEmail, "email=" + Uri.EscapeDataString(contact.Email)).Replace(fieldEmail, contact.Email).Replace(fieldName, contact.Name);
                                #endregion


                                // The contact is advanced and saved before the send is queued, so
                                // a failed send is left to ProcessOutgoing's retries instead of
                                // being sent again as a new followup.
                                contact.FollowUp++;
                                contact.LastSent = DateTime.Now;
                                autoresponder.Contacts.Update(contact);
                                

                                SendMessage(message, autoresponderMessage.ID, null, autoresponder, contact);
                                autoresponder.FolowupSentCount++;
                                autoresponder.TotalFolowupSentCount++;
                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        ExMgr.Alert(ex);
                    }
                    adoDynamicTable.MoveNext();
                }
                adoDynamicTable.Close();
                WriteToLog(string.Format("{0} messages\r\n", autoresponder.FolowupSentCount));
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }

        /// <summary>
        /// Requeries Outgoing, then drops mail older than UnsendableMessagesExpireDays and queues
        /// again mail whose last attempt is more than NextAttemptMinutes old. With 3 days and 30
        /// minutes, a mail created at hour 0 and last tried at hour 1 is skipped at 1:20, queued
        /// again at 1:40, and deleted by the first run after hour 72.
        /// </summary>
        private void ProcessOutgoing(Autoresponder autoresponder)
        {
            try
            {
                autoresponder.ResentOutgoingCount = 0;

                WriteToLog("   process outgoing... ");

                Emails outgoings = autoresponder.Outgoing;
                outgoings.Requery();
                while (!outgoings.EOF)
                {
                    Email email = outgoings.GetEmail();
                    if (email.Date.AddDays(m.Settings.UnsendableMessagesExpireDays) < DateTime.Now)
                    {
                        outgoings.DeleteEmail(email);
                    }
                    else
                    {
                        if (email.LastAttempt.AddMinutes(m.Settings.NextAttemptMinutes) < DateTime.Now)
                        {
                            // Queued with the same Email and SUID, so OnSent updates this same
                            // row; nothing is added to Outgoing.
                            ResendOutgoingMessage(email, null, autoresponder, email.Contact);
                            autoresponder.ResentOutgoingCount++;
                            autoresponder.TotalResentOutgoingCount++;
                        }
                    }
                    outgoings.MoveNext();
                }

                WriteToLog(string.Format("{0} messages\r\n", autoresponder.ResentOutgoingCount));
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }

        /// <summary>
        /// Called by the mailer when a send finishes. On a 250 reply the row moves from Outgoing to
        /// Sent with a fresh Date and regenerated MIME, and the contact's LastSent is set to now.
        /// Any other reply keeps the row in Outgoing with the SMTP code, message, log and attempt
        /// time for ProcessOutgoing to retry. A row not found by its SUID is ignored.
        /// </summary>
        private void OnSent(SMTPTask smtpTask)
        {
            // Waits for a run under way: it adds the row to Outgoing after queueing the send, and
            // walks the same recordsets.
            lock (this)
            {
            try
            {
                // The tag set by SendMessage or ResendOutgoingMessage tells which list and
                // autoresponder ID the row belongs to; Simple selects m.Autoresponders, and any
                // other type selects m.FollowupAutoresponders.
                EmailInfo emailInfo = (EmailInfo)smtpTask.Tag;
                Autoresponder autoresponder;
                if (emailInfo.AutoresponderType == AutoresponderType.Simple)
                {
                    autoresponder = m.Autoresponders.GetByID(emailInfo.AutoresponderID);
                }
                else
                {
                    autoresponder = m.FollowupAutoresponders.GetByID(emailInfo.AutoresponderID);
                }

                string messageUID = emailInfo.SendingEmail.SUID;
                Email email = autoresponder.Outgoing.GetEmailBySUID(messageUID);
                if (email != null)
                {
                    email.SMTPCode = smtpTask.Reply.IntCode;
                    email.SMTPMessage = smtpTask.Reply.Message;
                    email.SMTPLog = smtpTask.Log.ToString();
                    email.LastAttempt = DateTime.Now;
                    // Success is decided on the string code; IntCode is only stored.
                    if( smtpTask.Reply.Code == "250" )
                    {

                        email.Message.Date = DateTime.Now;
                        email.Mime = email.Message.Data;

                        autoresponder.Sent.Add(email);
                        autoresponder.Outgoing.DeleteEmail(email);

                        // A ContactID of 0 skips the contact update, and so does a contact that is
                        // no longer found.
                        if (emailInfo.ContactID != 0)
                        {
                            Contact contact = autoresponder.Contacts.GetContactByID(emailInfo.ContactID);

                            if (contact != null)
                            {
                                contact.LastSent = DateTime.Now;
                                autoresponder.Contacts.Update(contact);
                            }
                        }
                    }
                    else
                    {
                        autoresponder.Outgoing.UpdateEmail(email);
                    }
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
            }
        }
     

        /// <summary>
        /// Decides by text alone: str.con is applied to the sender with daemon names and to the
        /// subject with failure phrases, and a single match is enough. The body is not examined.
        /// </summary>
        private static bool IsBounced(Email email)
        {
            if (str.con(email.From, "postmaster")
             || str.con(email.From, "mailer-daemon")
             || str.con(email.From, "mdaemon")
             || str.con(email.From, "maildaemon")
             )
                return true;

            if (str.con(email.Subject, "returned mail")
             || str.con(email.Subject, "mail delivery failed")
             || str.con(email.Subject, "mail system error")
             || str.con(email.Subject, "undelivered mail returned to sender")
             || str.con(email.Subject, "warning: could not send")
             || str.con(email.Subject, "delivering errors")
             || str.con(email.Subject, "undeliverable")
             || str.con(email.Subject, "no user")
             || str.con(email.Subject, "failure notice")
             || str.con(email.Subject, "mail delivery failure")
             || str.con(email.Subject, "undelivered mail")
             || str.con(email.Subject, "non-delivery notification")
             || str.con(email.Subject, "unable to deliver your message")
             )
                return true;

            return false;
        }

        // low-level functions

        public void SendMessage(CDO.Message message, int messageID, Email sourceEmail, Autoresponder autoresponder, Contact contact)
        {
            // Queues the message on m.Mailer and stores a copy in Outgoing under a new random
            // SUID, the key OnSent uses to find it when the mailer reports. Errors are reported
            // and not thrown, so callers go on, and in that case the counters stay unchanged.
            try
            {
                if (autoresponder.LoopingProtection.XLoop)
                {
                    message.XLoop = message.From;
                }
                if (autoresponder.LoopingProtection.FEAXLoop)
                {
                    message.FEAXLoop = message.From;
                }

                message.Date = DateTime.Now;
                Email email = new Email(message.Data);
                email.SUID = Common.Random.GetRandomString();
               
                email.LastAttempt = DateTime.Now;

                
                SMTPTask smtpTask = new SMTPTask();
                smtpTask.From = EmailTools.GetEmail(message.From);
                smtpTask.DomainForHELO = EmailTools.GetDomain(message.From);
                smtpTask.Rcpt = EmailTools.GetEmail(message.To);
                // An empty Date header in the MIME text is filled with the current RFC date for
                // the SMTP task; the copy stored in Outgoing was built from the data before this
                // replacement.
                smtpTask.Message = message.Data.Replace("Date: \r\n", string.Format("Date: {0}\r\n", CDO.Message.GetRFCDate()));
                smtpTask.Tag = new EmailInfo(email, sourceEmail, autoresponder, contact);

                m.Mailer.AddTask(smtpTask);

                email.EmailInfo = (EmailInfo)smtpTask.Tag;
                email.MessageID = messageID;

                autoresponder.Outgoing.Add(email);
                autoresponder.SentCount++;
                autoresponder.TotalSentCount++;
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Builds a new HTML message from the incoming mail's sender, subject, charset and body,
        /// addresses it to the given address, and sends it with no contact. Every caller gets the
        /// forwarding options from the opt-in actions.
        /// </summary>
        public void ForwardMessage(Email sourceEmail, int messageID, string to, Autoresponder autoresponder)
        {
            try
            {

                CDO.Message message = new CDO.Message();
                message.From = sourceEmail.From;
                message.To = to;

                message.Subject = sourceEmail.Subject;

                message.MimeFormatted = true;
                message.Charset = sourceEmail.Message.Charset;                
                message.HTMLBody = sourceEmail.Body;

                if (autoresponder.LoopingProtection.XLoop)
                {
                    message.XLoop = message.From;
                }
                if (autoresponder.LoopingProtection.FEAXLoop)
                {
                    message.FEAXLoop = message.From;
                }

                ForwardedMessageOptions options = autoresponder.OptInResponseActions.ForwardedMessageOptions;
                Tools2.ConfigureForwardMessage(message, options);
                
                SendMessage(message, messageID, sourceEmail, autoresponder, null);
                autoresponder.ForwardedCount++;
                autoresponder.TotalForwardedCount++;
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Queues an Outgoing row again as it is; LastAttempt only changes when OnSent reports the
        /// result.
        /// </summary>
        public void ResendOutgoingMessage(Email sendingEmail, Email sourceEmail, Autoresponder autoresponder, Contact contact)
        {
            try
            {
                CDO.Message message = sendingEmail.Message;

                SMTPTask smtpTask = new SMTPTask();
                smtpTask.From = EmailTools.GetEmail(message.From);
                smtpTask.DomainForHELO = EmailTools.GetDomain(message.From);
                smtpTask.Rcpt = EmailTools.GetEmail(message.To);
                smtpTask.Message = message.Data;
                smtpTask.Tag = new EmailInfo(sendingEmail, sourceEmail, autoresponder, contact);

                m.Mailer.AddTask(smtpTask);
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }

        /// <summary>
        /// Writes the dialog's status bar; it is virtual, so a subclass can redirect the status
        /// text.
        /// </summary>
        protected virtual void SetStatus(string text)
        {
            ProgressDlg.statusBar.Text = text;
        }
    }
}
