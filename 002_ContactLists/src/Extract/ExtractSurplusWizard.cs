/*
 * Runs a two-page wizard that limits how many addresses per e-mail domain a contact list keeps,
 * and moves every address over that limit to another list. Open fills the list picker and shows
 * the dialog. Go switches between the pages named "Extract" and "Progress", and Do handles each
 * button action for the current page: the first page resolves the source and destination lists,
 * and the second starts ExtractSurplus on a background thread. The worker counts addresses per
 * domain, rewrites ListName on the surplus rows, adjusts the cached list counts and hands its
 * results to the UI through Invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using ADODB;
using DevExpress.XtraTab;
using System.Threading;
namespace ContactLists.Extract {
    /// <summary>
    /// Мастер извлечения лишних адресов по доменам
    /// </summary>
    public class ExtractSurplusWizard : Common.WizardBase {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set when the worker starts and cleared by CloseThread after an abort, so a second
        /// CloseThread call (Cancel followed by FormClosed) does nothing.
        /// </summary>
        public bool execute;
        private System.Threading.Thread thread;
        private ConnectionClass cn;
        /// <summary>
        /// Resolved on the first page's Next and read by the worker thread, so it must be set
        /// before the Progress page opens.
        /// </summary>
        private List SourceList;

        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;

        /// <summary>
        /// Per-domain limit; the designer gives it a range of 1 to 1000 and a default of 100.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numericUpDown;
        private System.Windows.Forms.Label label2;
        private FromToBox fromToBox;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private System.Windows.Forms.Label labelContactsInfo;
        private ContactLists.ProgressBox progressBox;

        private List ResultList;

        public ExtractSurplusWizard() {
            InitializeComponent();
            tabsHelper = new Common.TabsHelper( this, this.xtraTabControl, this.panel );
        }

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if( components != null ) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractSurplusWizard));
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.fromToBox = new FromToBox();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.labelContactsInfo = new System.Windows.Forms.Label();
            this.progressBox = new ContactLists.ProgressBox();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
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
            resources.ApplyResources(this.buttonPrev, "buttonPrev");
            this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
            resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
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
            this.xtraTabPage1.Controls.Add(this.numericUpDown);
            this.xtraTabPage1.Controls.Add(this.label2);
            this.xtraTabPage1.Controls.Add(this.fromToBox);
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // numericUpDown
            // 
            resources.ApplyResources(this.numericUpDown, "numericUpDown");
            this.numericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // fromToBox
            // 
            resources.ApplyResources(this.fromToBox, "fromToBox");
            this.fromToBox.Name = "fromToBox";
            this.fromToBox.SourceListName = "";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.labelContactsInfo);
            this.xtraTabPage2.Controls.Add(this.progressBox);
            this.xtraTabPage2.Name = "xtraTabPage2";
            resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
            // 
            // labelContactsInfo
            // 
            resources.ApplyResources(this.labelContactsInfo, "labelContactsInfo");
            this.labelContactsInfo.Name = "labelContactsInfo";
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
            // ExtractSurplusWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ExtractSurplusWizard";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExtractSurplusWizard_FormClosed);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Открытие мастера.
        /// </summary>
        public DialogResult Open() {
            // The source picker preselects the list currently selected in the list manager.
            fromToBox.Open(ListsManager.Lists);
            fromToBox.SourceListName = StaticLists.ListManager.SelectedListName;
            // The Extract page is opened before ShowDialog so its texts and button states are in
            // place when the form first appears.
            Go("Extract");
            return ShowDialog();
        }

        protected override void Do(ActionType actionType) {
            if (tabsHelper.curTabName == "Extract") {
                switch (actionType) {
                    case ActionType.Prev: break;
                    case ActionType.Open:
                        this.labelStep.Text = Properties.messages.Specify_maximum_number_and_destination_list;
                        labelDescription.Text = Properties.messages.Specify_maximum_number_of_email_addresses_per_domain__Then_select_existing_list_or_enter_name_of_a_new_one;

                        buttonPrev.Enabled = false;
                        buttonNext.Text = Properties.messages.Next;
                        break;
                    case ActionType.Next:

                        // Destination is one of three choices: an existing list by name, a new
                        // list created here, or the list named "Recycle".
                        SourceList = ListsManager.Lists[fromToBox.SourceListName];
                        string name = "";
                        switch (fromToBox.Destination) {
                            case (ToListChoiceEnum.Exist):
                                name = fromToBox.NameExistList;
                                ResultList = ListsManager.Lists[name];
                                break;
                            case (ToListChoiceEnum.New):
                                name = fromToBox.NameNewList;
                                // An empty name shows an error and returns, which keeps the wizard
                                // on this page without adding a list.
                                if (name.Length == 0) {
                                    Common.Dialogs.ThreadSafeError(this, Properties.messages.List_name_is_invalid_);
                                    return;
                                }
                                ResultList = new List(name, "");
                                // The new list is registered before the worker runs, so it already
                                // exists when rows are moved into it.
                                ListsManager.Lists.Add(ResultList);
                                break;
                            case (ToListChoiceEnum.Recycle):
                                ResultList = ListsManager.Lists["Recycle"];
                                break;
                        }
                        StaticLists.ListManager.SelectedList = ResultList;
                        Go("Progress");
                        break;
                }
                return;
            }
            if (tabsHelper.curTabName == "Progress") {
                switch (actionType) {
                    case ActionType.Open:

                        this.labelStep.Text = Properties.messages.Progress;
                        labelDescription.Text = "";

                        try {
                            // Next becomes Finish but stays disabled until the worker calls
                            // EnableButtonNext, and Prev is disabled so the lists cannot change
                            // during the run.
                            buttonNext.Text = FinishText;
                            buttonNext.Enabled = false;
                            buttonPrev.Enabled = false;

                            execute = true;

                            thread = new Thread(new ThreadStart(ExtractSurplus));
                            // The worker reads localized messages, so it is given the
                            // application's culture instead of the thread default.
                            thread.CurrentCulture = StaticLists.cultureInfo;
                            thread.CurrentUICulture = StaticLists.cultureInfo;
                            thread.IsBackground = true;
                            thread.Start();
                        } catch (Exception ex) {
                            MessageBox.Show(ex.Message);
                        }
                        break;
                    case ActionType.Next:
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                    case ActionType.Prev:
                        Go("Extract");
                        break;
                }
            }
        }

        /// <summary>
        /// Walks every row of the source list in recordset order and keeps the first Limit
        /// addresses of each domain in place. With Limit 2, the first a.com row stores 1, the
        /// second raises it to 2, and the third finds 2 not below 2, so it is moved.
        /// </summary>
        public void ExtractSurplus() {
            int counter = 0;
            RecordsetClass rs = null;
            try {
                progressBox.StatusTS = Properties.messages.Processing___;
                progressBox.MaximumTS = SourceList.GetCleanCount();
                int i = progressBox.ValueTS = 0;

                Hashtable Domens = new Hashtable();
                string Domen = "";

                int Limit = (int)this.numericUpDown.Value;
                cn = SourceList.GetConnection();

                rs = new RecordsetClass();
                // Apostrophes in the list name are doubled so the name stays inside the quoted SQL
                // literal.
                string command = "select * from Addresses where ListName='" + SourceList.Name.Replace("'", "''") + "'";
                rs.Open(
                    command,
                    cn,
                    CursorTypeEnum.adOpenDynamic,
                    LockTypeEnum.adLockOptimistic,
                    (int)(CommandTypeEnum.adCmdText));

                string Email;
                while (!rs.EOF) {
                    try {
                        Email = rs.Fields["Email"].Value.ToString();
                        // The domain is the text after the first "@", lowercased so that case
                        // variants group together; an address without "@" gives IndexOf -1, so the
                        // whole address becomes its key.
                        Domen = Email.Substring(Email.IndexOf("@") + 1).ToLower();
                        if (!Domens.ContainsKey(Domen)) {
                            Domens.Add(Domen, 1);
                        } else {
                            int Count = (int)Domens[Domen];
                            if (Count < Limit) {
                                Count++;
                                Domens[Domen] = Count;
                            } else {

                                // A row is moved by rewriting its ListName to the destination's
                                // name and saving it.
                                rs.Fields["ListName"].Value = ResultList.Name;
                                rs.Update(Missing.Value, Missing.Value);
                                counter++;
                            }
                        }
                    } catch (Exception exc) {
                        // A failing row is reported, its pending edit is dropped, and the loop
                        // goes on with the next row.
                        Common.ExMgr.Alert(exc);
                        rs.CancelUpdate();
                    }
                    // Progress counts every row visited, whether it was moved or not.
                    progressBox.ValueTS = ++i;
                    rs.MoveNext();
                }
                // Cached counts shift by the number of moved rows; an exception that escapes the
                // loop skips this adjustment.
                StaticLists.Lists[SourceList.Name].Count -= counter;
                StaticLists.Lists[ResultList.Name].Count += counter;
                StaticLists.Lists[SourceList.Name].needRefresh = true;
                StaticLists.Lists[ResultList.Name].needRefresh = true;
            } catch (Exception exc) {
                Common.ExMgr.Error(exc);
            } finally {
                // Recordset and connection are closed on success and on failure alike.
                Common.Tools.Close(rs);
                Common.Tools.Close(cn);
            }
            // Runs even after a failure, so the source list's cleanCount is always reset.
            SourceList.cleanCount = false;
            progressBox.StatusTS = Properties.messages.Process_is_completed;
            // The label and button belong to the UI thread, so these updates go through Invoke.
            Invoke(new Common.VoidStringDelegate(SetInfo), new object[] { string.Format("{0} {1}", counter, Properties.messages.contacts_have_been_extracted) });
            Invoke(new Common.VoidDelegate(EnableButtonNext));
            Common.Tools.GarbageCollect();
        }

        private void SetInfo(string text) {
            labelContactsInfo.Text = text;
        }
        private void EnableButtonNext() {
            buttonNext.Enabled = true;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e) {
            CloseThread();
            Close();
        }

        private void ExtractSurplusWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            CloseThread();
        }
        private void CloseThread() {
            try {
                if (execute && thread != null) {
                    thread.Abort();
                    execute = false;
                }
            } catch (Exception exc) {
                Common.ExMgr.Alert(exc);
            }
        }

    }
}
