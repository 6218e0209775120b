/*
 * Lets the user pick a file and a target contact list, then scans the file's whole text for email
 * addresses and adds each match to that list as a recipient on a background thread. Open asks for
 * the file first and shows the dialog only if one was chosen, starting on the "SelectList" tab. Do
 * handles Open, Next and Prev for whichever tab is current. Next on "SelectList" fills the shared
 * list field and moves to "Progress", and opening "Progress" starts the worker. The worker updates
 * the progress box through its thread-safe properties and uses Invoke for label and button
 * changes, while Cancel and form closing abort it if it is still flagged as running.
 */
using System;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Data.OleDb;
using System.Text.RegularExpressions;

using ContactLists.Properties;
using Common;

namespace ContactLists.Import.Text
    {
    public class AnyFileImportWizard : WizardBase
        {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set only by SelectFile; the worker reads this file whole, and the Progress step shows
        /// this path.
        /// </summary>
        private string sourceFileName = null;
        /// <summary>
        /// Filled when Next is pressed on the SelectList step; the worker adds recipients to it and
        /// the final Next clears its cleanCount flag.
        /// </summary>
        private List list = null;
        private Thread thread;//thread, который отрабатывает импорт
        private ListsManager ListManager;

        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private ToBox toBox;
        private ProgressBox progressBox;
        private Label labelFileInfo;
        private Label labelContactsInfo;
        /// <summary>
        /// Set just before the worker starts and cleared by CloseThread after aborting it, so a
        /// second CloseThread call does nothing.
        /// </summary>
        bool isExecute = false;
        /// <summary>
        /// Created fresh each time the Progress step opens and written to the shared log only when
        /// the worker finishes without an exception.
        /// </summary>
        StringBuilder Log;

        public AnyFileImportWizard()
            {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // tabsHelper holds the current tab name that Do switches on.
            tabsHelper = new TabsHelper(this, this.xtraTabControl, this.panel);
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                if (components != null) 
                    {
                    components.Dispose();
                    }
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnyFileImportWizard));
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.toBox = new ToBox();
            this.progressBox = new ContactLists.ProgressBox();
            this.labelFileInfo = new System.Windows.Forms.Label();
            this.labelContactsInfo = new System.Windows.Forms.Label();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelStep
            // 
            resources.ApplyResources(this.labelStep, "labelStep");
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            // 
            // buttonPrev
            // 
            resources.ApplyResources(this.buttonPrev, "buttonPrev");
            // 
            // tabControl
            // 
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
            resources.ApplyResources(this.xtraTabControl, "tabControl");
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.toBox);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.labelContactsInfo);
            this.xtraTabPage2.Controls.Add(this.labelFileInfo);
            this.xtraTabPage2.Controls.Add(this.progressBox);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // toBox
            // 
            resources.ApplyResources(this.toBox, "toBox");
            this.toBox.Name = "toBox";
            // 
            // progressBox
            // 
            resources.ApplyResources(this.progressBox, "progressBox");
            this.progressBox.Maximum = 100;
            this.progressBox.MaximumTS = 100;
            this.progressBox.Name = "progressBox";
            this.progressBox.StatusTS = "Progress";
            this.progressBox.Value = 0;
            this.progressBox.ValueTS = 0;
            // 
            // labelFileInfo
            // 
            resources.ApplyResources(this.labelFileInfo, "labelFileInfo");
            this.labelFileInfo.Name = "labelFileInfo";
            // 
            // labelContactsInfo
            // 
            resources.ApplyResources(this.labelContactsInfo, "labelContactsInfo");
            this.labelContactsInfo.Name = "labelContactsInfo";
            // 
            // AnyFileImportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "AnyFileImportWizard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AnyFileImportWizard_FormClosed);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion
        #region Open
        /// <summary>
        /// If the file dialog is cancelled, the form is closed and Cancel is returned without ever
        /// being shown.
        /// </summary>
        public DialogResult Open(ListsManager ListManager)
            {
            this.ListManager = ListManager;
            if (SelectFile())
                {
                Go("SelectList");
                return ShowDialog();
                }
            Close();
            return DialogResult.Cancel;
            }
        #endregion
        #region Do
        /// <summary>
        /// Exceptions from any step go to ExMgr.Error instead of leaving the handler.
        /// </summary>
        protected override void Do(ActionType actionType)
            {
            try
                {
                if (tabsHelper.curTabName == "SelectList")
                    {
                    switch (actionType)
                        {
                        case ActionType.Open:
                            {
                            labelStep.Text = ToBox.WizardStepName;
                            labelDescription.Text = ToBox.WizardStepDescription;

                            buttonPrev.Enabled = false;
                            // ListsManager.Lists is reached through the type, while the selected
                            // name comes from the manager instance passed to Open.
                            toBox.Open(ListsManager.Lists, ListManager.SelectedListName);
                            break;
                            }
                        case ActionType.Next:
                            {
                            // An empty name shows a warning, and the early return keeps the wizard
                            // on this step.
                            if (toBox.ListName.Length==0)
                                {
                                Dialogs.ThreadSafeWarning(this, messages.Please_enter_list_name);
                                return;
                                }

                            // A new list gets the entered name and an empty second argument and is
                            // added to the shared collection; otherwise an existing list is looked
                            // up by name.
                            if (toBox.NewList)
                                {
                                list = new List(toBox.ListName, "");
                                ListsManager.Lists.Add(list,false);
                                }
                            else list = ListsManager.Lists[toBox.ListName];

                            list.LoadFirstRecords(false);

                            ListManager.SelectedList = list;

                            Go("Progress");
                            break; 
                            }
                        }
                    }
                else if (tabsHelper.curTabName == "Progress")
                    {
                    switch (actionType)
                        {
                        case ActionType.Open:
                            {
                            labelStep.Text = messages.Importing;
                            labelDescription.Text = messages.Only_valid_email_addresses_will_be_imported;
                            labelFileInfo.Text = string.Format("{0} {1}", messages.File_Name_, sourceFileName);

                            // Finish stays disabled until the worker calls EnableButtonNext
                            // through Invoke.
                            buttonNext.Text = FinishText;
                            buttonNext.Enabled = false;
                            buttonPrev.Enabled = false;
                            try
                                {
                                buttonNext.Text = FinishText;
                                buttonNext.Enabled = false;
                                buttonPrev.Enabled = false;

                                isExecute = true;
                                Log = new StringBuilder();

                                // The worker is a background thread so it cannot keep the process
                                // alive, and it gets the app's culture so its messages are
                                // formatted like the UI.
                                thread = new Thread(new ThreadStart(ImportFromAnyFile));
                                thread.Name = "Import excel";
                                thread.CurrentCulture = StaticLists.cultureInfo;
                                thread.CurrentUICulture = StaticLists.cultureInfo;
                                thread.IsBackground = true;
                                thread.Start();
                                }

                            catch (Exception ex)
                                {
                                // Only failures in creating or starting the thread are caught
                                // here.
                                Dialogs.ThreadSafeWarning(this, ex.Message);
                                }
                            break;
                            }
                        case ActionType.Next:
                            {
                            // On this step Next acts as Finish and closes with OK.
                            list.cleanCount = false;
                            DialogResult = DialogResult.OK;
                            Close();
                            break;
                            }
                        case ActionType.Prev:
                            {
                            Go("ImportFormat");
                            break;
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                ExMgr.Error(ex);
                }
            }

        public void ImportFromAnyFile()
            {

            try
                {
                
                Log.Append("Import from excel\r\n");

                progressBox.MaximumTS = 100;
                using(System.IO.StreamReader sr = new StreamReader(sourceFileName))
                    {//чтение данных
                    String text = sr.ReadToEnd();
                    // Each regex match is one address; the loop walks matches in order through the
                    // full text held in memory.
                    for (Match match = EmailTools.regexFindEmail.Match(text); match.Success; match = match.NextMatch())
                        {
                        // Group 0's first capture is the whole matched text.
                        string email = match.Groups[0].Captures[0].Value;
                        Recipient recipient = new Recipient();
                        recipient.Email = email;
                        list.ThreadSafeAdd(recipient);

                        // Keeps the bar below full by raising the scale tenfold. With a maximum of
                        // 100, the 100th address sets it to 1000 and the 1000th address sets it to
                        // 10000.
                        if (progressBox.ValueTS == progressBox.MaximumTS)
                            progressBox.MaximumTS = progressBox.MaximumTS * 10;
                        progressBox.ValueTS++;
                        Application.DoEvents();
                        }
                    Log.Append("Import finished successfully\r\n");
                    sr.Close();
                    }
                progressBox.StatusTS = messages.Import_completed;
                // Labels belong to the UI thread, so the text is passed through Invoke; the count
                // equals the number of matches found.
                Invoke(new VoidStringDelegate(SetInfo), new object[] { string.Format("{0} {1}", progressBox.ValueTS, messages.contacts_have_been_imported) });
                Invoke(new VoidDelegate(EnableButtonNext));

                // Skipped when an exception occurs, and then Finish also stays disabled.
                StaticLists.Log.ThreadSafeAdd("Lists", "Import", Log.ToString());
                }
            catch (Exception ex)
                {
                ExMgr.Error(ex);
                }
            }

        private void SetInfo(string text)
            {
            labelContactsInfo.Text = text;
            }


        private void EnableButtonNext()
            {
            buttonNext.Enabled = true;
            }
        #endregion
        #region Select files
        /// <summary>
        /// The dialog is owned by the main form, and the path is stored only when the result is OK.
        /// </summary>
        public bool SelectFile()
            {
            OpenFileDialog openFileDialogFile = new OpenFileDialog();

            openFileDialogFile.Filter = "Text files (All files (*.*)|*.*"; 
            if (DialogResult.OK== openFileDialogFile.ShowDialog(StaticLists.MainForm))
                { 
                sourceFileName = openFileDialogFile.FileName; 
                return true;
                }
            return false;
            }
        #endregion

        private void buttonCancel_Click(object sender, System.EventArgs e)
            {
            // Stops the worker before closing; FormClosed then calls CloseThread again, which does
            // nothing because isExecute was cleared.
            CloseThread();            
            this.Close();
            }

        private void AnyFileImportWizard_FormClosed(object sender, FormClosedEventArgs e)
            {
            CloseThread();
            }

        private void CloseThread()
            {
            try
                {
                // Aborts only a worker that was started and not yet stopped here; errors are
                // reported through ExMgr.Alert rather than thrown.
                if (isExecute && thread != null)
                    {//закрытие потока
                    thread.Abort();
                    isExecute = false;
                    } 
                }
            catch (Exception ex)
                {
                ExMgr.Alert(ex);
                }
            }

        }
    }
