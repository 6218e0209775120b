/*
 * Main window of the autoresponder application. On load it stays hidden while Init restores the
 * saved contact grid column layouts (using defaults when a saved set is empty), binds the simple
 * and followup autoresponder boxes, the template box and the log box to the collections held on m,
 * and hooks every control's MouseDown. It then shows itself, builds the skin menu and starts the
 * scheduler. After that, selecting a tab rebinds that page's box, and any mouse-down saves unsaved
 * edits in either autoresponder box. The tray icon follows the hide-to-tray setting whenever the
 * window moves or resizes.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using AxSHDocVw;

using Common;
using ContactLists;
using WABHelper;

namespace Responder
{
	/// <summary>
	/// Ribbon form whose status bar item is public, so other code can write status text through
	/// barStaticItemStatus.
	/// </summary>
	public class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		#region "Members"
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private XtraTabControl xtraTabControl;
        private XtraTabPage xtraTabPagAutoresponders;
        private XtraTabPage xtraTabPageFollowup;
        private XtraTabPage xtraTabPageTemplates;
        /// <summary>
        /// Both autoresponder tabs use the same box type; the designer sets AutoresponderMode to
        /// Simple here and to Followup for the second box.
        /// </summary>
        private AutorespondersBox autorespondersBox;
        private AutorespondersBox followupAutorespondersBox;
        private TemplateBox templateBox;
        private BarSubItem barSubItemFile;
        private BarButtonItem barButtonItemSettings;
        private BarButtonItem barButtonItemSubscription;
        private BarSubItem barSubItemHelp;
        private BarButtonItem barButtonItemEnglishLang;
        private BarButtonItem barButtonItemGermanLang;
        private BarButtonItem barButtonItemFrenchLang;
        private BarButtonItem barButtonItemExit;
        private BarSubItem barSubItem1;
        private BarButtonItem barButtonItemSendingResults;
        private BarButtonItem barButtonItemDBConnectionManager;
        private BarButtonItem barButtonItemTestError;
        private BarButtonItem barButtonItemTestAlert;
        private BarButtonItem barButtonItemTestException;
        private BarButtonItem barButtonItem6;
        private BarButtonItem barButtonItemHelp;
        private BarButtonItem barButtonItemFAQ;
        private BarButtonItem barButtonItemSendBugReport;
        private BarButtonItem barButtonItemHomePage;
        private BarButtonItem barButtonItemCheckForUpdates;
        private BarButtonItem barButtonItemSendFeedback;
        private BarButtonItem barButtonItemRecommendToFriends;
        private BarButtonItem barButtonItemBuyNow;
        private BarButtonItem barButtonItemRegister;
        private BarButtonItem barButtonItemAbout;
        /// <summary>
        /// The tray icon is created inside components, so disposing components in Dispose also
        /// disposes the icon.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private BarButtonItem barButtonItemCheckAll;
        private BarButtonItem barButtonItemCheckNew;
        private BarButtonItem barButtonItemCheckGood;
        private BarButtonItem barButtonItemCheckBad;
        private BarButtonItem barButtonItemCheckGrey;
        private BarButtonItem barButtonItemCheckStatus;
        private BarCheckItem barCheckItemEnglishLang;
        private BarCheckItem barCheckItemGermanLang;
        private BarCheckItem barCheckItemFrenchLang;
        private Panel panelToolBar;
        public AxSHDocVw.AxWebBrowser axWebBrowser;
        private Label label1;
        private Label labelDividerToolbar;
        public DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        /// <summary>
        /// ChangeSettings resets this caption to "Ready" after the settings dialog closes.
        /// </summary>
        public BarStaticItem barStaticItemStatus;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private Common.StaticLogBox staticLogBox;
        /// <summary>
        /// The designer adds no links to this menu; CreateStyleMenu fills it with one check item
        /// per registered skin.
        /// </summary>
        private BarSubItem barSubItemSkins;
        private BarCheckItem barCheckItemRussianLang;
        private BarCheckItem barCheckItemTurkishLang;
        private BarCheckItem barCheckItemRomLang;
        private BarCheckItem barCheckItemSpanishLang;
        private BarCheckItem barCheckItemPortuguseLang;
        private XtraTabPage xtraTabPageLog; 
		#endregion

        /// <summary>
        /// Used by SafeRefreshMailAndContacts to pass RefreshMailAndContacts to Control.Invoke.
        /// </summary>
        public delegate void OnUpdateDelegate();

        #region "Constructors & Destructors"
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        /// <summary>
        /// The steps must run in this order. Init runs while the form is hidden, the wait dialog
        /// closes only after Init returns, and the scheduler starts last, after every box is bound.
        /// If any step throws, ExMgr.Error receives the exception and the later steps, including
        /// starting the scheduler, do not run.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                Text += " " + m.EditionName;
                Hide();
                Init();
                m.waitDlg.Close();
                Show();
                CreateStyleMenu();              
                if (m.Settings.ShowWizardWhenStartApp)
                {
                    autorespondersBox.StartWizard();
                }

                m.Settings.Scheduler.Start();
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// This form is registered in StaticLists and StaticCommon before any box is initialized or
        /// bound.
        /// </summary>
        private void Init()
        {
            StaticLists.MainForm = this;
            StaticCommon.MainForm = this;
            Contacts.Registration.CanSave = true;

            // A layout loaded with no columns counts as a first run. The main contact grid then
            // gets two default columns and the followup grid gets five.
            TableViewInfo viewInfo = TableViewInfo.Deserialize(Application.StartupPath + "\\ContactsView.bin");

            if (viewInfo.Count == 0)
            {
                //first run 
                viewInfo.Add("Email", true);
                viewInfo.Add("Name", true);
            }
            Contacts.TableViewInfo = viewInfo;

            TableViewInfo viewInfoFollowUp = TableViewInfo.Deserialize(Application.StartupPath + "\\ContactsViewFollowUp.bin");

            if (viewInfoFollowUp.Count == 0)
            {
                //first run 
                viewInfoFollowUp.Add("Email", true);
                viewInfoFollowUp.Add("Name", true);
                viewInfoFollowUp.Add("Active", true);
                viewInfoFollowUp.Add("Followup", true);
                viewInfoFollowUp.Add("LastSent", true);
            }
            Contacts.TableViewInfoFollowUp = viewInfoFollowUp;

            // Both autoresponder boxes are initialized here, but they are not bound to their
            // collections; that happens in the tab handler called below.
            autorespondersBox.autoresponderBox.Init();
            followupAutorespondersBox.autoresponderBox.Init();
            templateBox.Bind(m.Templates, true);
            staticLogBox.Bind(m.Log);


            // This recursion only reaches controls that already exist, so controls created later
            // never get the save-on-click handler.
            InitMouseEvent(Controls);
            // Mono raises no move when the window is minimized, only Resize.
            Resize += new EventHandler(MainForm_LocationChanged);

            // Calls the tab handler directly with the autoresponders page as the new page. The
            // first tab is then bound at startup even though no SelectedPageChanged event has
            // fired.
            this.xtraTabControl_SelectedPageChanged(null, new TabPageChangedEventArgs(null, this.xtraTabPagAutoresponders));
            // Skin applied at startup, the same one the designer sets, then the one stored when there is one.
            defaultLookAndFeel.LookAndFeel.SkinName = "Office 2007 Blue";
            // SetLookAndFeelStyle does nothing for a null or empty name, so when no skin is stored
            // the skin set on the line above stays in place.
            SetLookAndFeelStyle(m.Settings.SkinName);
        }

        /// <summary>
        /// Attaches the mouse-down handler to each control and then recurses into its children. It
        /// does not descend into a control whose exact type is AutoresponderBox: that control gets
        /// the handler, but its children do not.
        /// </summary>
        private void InitMouseEvent(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                c.MouseDown += new MouseEventHandler(MainFormBox_MouseDown);
                if (c.Controls.Count > 0 && c.GetType() != typeof(AutoresponderBox))
                {
                    InitMouseEvent(c.Controls);
                }
            }
        }

        /// <summary>
        /// Each box is saved only when it is flagged Changed and its collection is not empty.
        /// Changed is cleared only after Save returns, so if Save throws, the flag stays set and
        /// the next click tries again. Errors are shown through ExMgr.Alert and do not reach the
        /// control that was clicked.
        /// </summary>
        void MainFormBox_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (m.MainForm.autorespondersBox.autoresponderBox.Changed && m.Autoresponders.Count > 0)
                {
                    m.MainForm.autorespondersBox.autoresponderBox.Save();
                    m.MainForm.autorespondersBox.autoresponderBox.Changed = false;
                }
                if (m.MainForm.followupAutorespondersBox.autoresponderBox.Changed && m.FollowupAutoresponders.Count > 0)
                {
                    m.MainForm.followupAutorespondersBox.autoresponderBox.Save();
                    m.MainForm.followupAutorespondersBox.autoresponderBox.Changed = false;
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }

        }

        /// <summary>
        /// The selected page is rebound on every selection, not only the first, so each page
        /// reloads from the current collections. For the log page, Refresh only repaints the
        /// control; RefreshAllBoxes is what rebinds the log.
        /// </summary>
        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            try
            {
                if (e.Page == this.xtraTabPagAutoresponders)
                {
                    autorespondersBox.Bind(m.Autoresponders, this);
                }
                else if (e.Page == xtraTabPageFollowup)
                {
                    followupAutorespondersBox.Bind(m.FollowupAutoresponders, this);
                }
                else if (e.Page == xtraTabPageTemplates)
                {
                    templateBox.Bind(m.Templates, true);
                    templateBox.Select();
                }
                else if (e.Page == xtraTabPageLog)
                {
                    staticLogBox.Refresh();
                }
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        } 

        private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute(m.HelpPage);
        }

        private void barButtonItemFAQ_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute(m.FAQPage);
        }

        private void barButtonItemSendBugReport_ItemClick(object sender, ItemClickEventArgs e)
        {
            Network.SMTP.Reports.SendBugReport(Folders.Temp, FileNames.Log, FileNames.Settings);
        }

        private void barButtonItemHomePage_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute(m.HomePage);
        }

        /// <summary>
        /// Opens the same page as the Home Page item.
        /// </summary>
        private void barButtonItemCheckForUpdates_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute(m.HomePage);
        }

        private void barButtonItemSendFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute("mailto:" + m.SupportEmail);
        }

        /// <summary>
        /// The mailto URI has an empty recipient and puts the home page address into the body.
        /// </summary>
        private void barButtonItemRecommendToFriends_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute("mailto:?subject= A simple and powerful email marketing software - Live Email Verifier Professional &body=" + m.HomePage);
        }

        private void barButtonItemBuyNow_ItemClick(object sender, ItemClickEventArgs e)
        {
            Tools.ShellExecute(m.BuyNowPage);
        }

        private void barButtonItemRegister_ItemClick(object sender, ItemClickEventArgs e)
        {
           m.Register();
        }

        private void barButtonItemAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            AboutDlg aboutDlg = new AboutDlg();
            aboutDlg.ShowDialog(this);
        }

        #region Skins
        /// <summary>
        /// Called once from MainForm_Load after Show. Each call appends another full set of items
        /// to the menu.
        /// </summary>
        private void CreateStyleMenu() {
            foreach (object skin in DevExpress.Skins.SkinManager.Default.Skins) {
                DevExpress.Skins.SkinContainer cnt = skin as DevExpress.Skins.SkinContainer;
                AddMenuSubItem(cnt.SkinName);
            }
        }
        private void AddMenuSubItem(string skinName) {
            BarCheckItem item = new BarCheckItem();
            item.Caption = skinName;
            item.ItemClick += new ItemClickEventHandler(ProcessSelectedSkin);
            this.barSubItemSkins.ItemLinks.Add(item);
        }
        /// <summary>
        /// The item's caption is the skin name, so the caption is passed straight to
        /// SetLookAndFeelStyle.
        /// </summary>
        private void ProcessSelectedSkin(object sender, ItemClickEventArgs e) {
            SetLookAndFeelStyle(e.Item.Caption);
        }

        /// <summary>
        /// The name is compared first with the names of the LookAndFeelStyle enum values. A
        /// matching name selects that style directly. Any other name, for example "Office 2007
        /// Blue", switches to the Skin style and uses the name as the skin. The XP theme is turned
        /// off first so that the chosen style takes effect. Either way the name is written to
        /// m.Settings.SkinName; a null or empty name changes nothing and stores nothing.
        /// </summary>
        public void SetLookAndFeelStyle(string styleName)
        {
            if (!string.IsNullOrEmpty(styleName))
            {
                DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
                bool skin = false;
                foreach (DevExpress.LookAndFeel.LookAndFeelStyle lnfStyle in Enum.GetValues(typeof(DevExpress.LookAndFeel.LookAndFeelStyle)))
                {
                    if (lnfStyle.ToString() == styleName)
                    {
                        DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = lnfStyle;
                        skin = true;
                        break;
                    }
                }
                if (!skin)
                {
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = styleName;
                }

                m.Settings.SkinName = styleName;
            }
        }

        /// <summary>
        /// Check marks are recomputed each time the menu opens: only the item whose caption equals
        /// the active skin name is checked. The cast relies on every link being a BarCheckItem,
        /// which holds because AddMenuSubItem adds only BarCheckItems.
        /// </summary>
        private void barSubItemSkins_Popup(object sender, EventArgs e)
        {
            foreach (BarItemLink link in barSubItemSkins.ItemLinks)
            {
                ((BarCheckItem)link.Item).Checked = link.Item.Caption == defaultLookAndFeel.LookAndFeel.ActiveSkinName;
            }
        }
        #endregion

        private void barButtonItemSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChangeSettings(0);
        }

        /// <summary>
        /// Page selects which page the shared settings dialog opens on; the Settings menu item
        /// passes 0. The dialog is modal, and the status text is reset to "Ready" whatever result
        /// the user chose.
        /// </summary>
        public DialogResult ChangeSettings(int Page)
        {
            m.settingsDlg.Page = Page;
            DialogResult res = m.settingsDlg.ShowDialog(this);

            barStaticItemStatus.Caption = "Ready";
            return res;
        }

        private void barButtonItemSubscription_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The wizard is disposed as soon as Open returns.
            using (SubscriptionWizard wizard = new SubscriptionWizard())
                wizard.Open();
        }

        private void barButtonItemExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Moves each listed embedded web browser control out of its nested box and onto the form
        /// itself before closing. If one move throws, the remaining moves are skipped and the error
        /// is alerted. Cancel is set to false at the end, so the form closes even after an error.
        /// </summary>
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.Controls.Add(autorespondersBox.autoresponderBox.emailMessageViewBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.emailMessageViewBox.axWebBrowser);


                this.Controls.Add(templateBox.explorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxInbox.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxProcessed.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxOutgoing.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxSent.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxBounce.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(autorespondersBox.autoresponderBox.mailContactsBox.emailsBoxLoop.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);

                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxInbox.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxProcessed.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxOutgoing.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxSent.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxBounce.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
                this.Controls.Add(followupAutorespondersBox.autoresponderBox.mailContactsBox.emailsBoxLoop.processedEmailBox.emailBox.iExplorerBox.axWebBrowser);
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }

            e.Cancel = false;
        }


        /// <summary>
        /// Only the log box is rebound here; the autoresponder and template boxes are left as they
        /// are.
        /// </summary>
        public void RefreshAllBoxes()
        {
            staticLogBox.Bind(m.Log);
        }
        #endregion

        
        /// <summary>
        /// Runs RefreshMailAndContacts on the form's UI thread and waits for it to finish, so other
        /// threads can call this. Control.Invoke needs the form's window handle to exist.
        /// </summary>
        public void SafeRefreshMailAndContacts()
        {
            this.Invoke(new OnUpdateDelegate(RefreshMailAndContacts));
        }
        
        /// <summary>
        /// Reloads the mail and contact data of both autoresponder boxes, simple first and then
        /// followup.
        /// </summary>
        private void RefreshMailAndContacts()
        {
            autorespondersBox.autoresponderBox.mailContactsBox.LoadData();
            followupAutorespondersBox.autoresponderBox.mailContactsBox.LoadData();
        }

        /// <summary>
        /// LocationChanged or Resize fires when the window is minimized, which is how minimize-to-tray
        /// is detected here. The tray icon is shown or hidden on every move to follow the current
        /// setting.
        /// </summary>
        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            // The setting is read on every event, so a change made in the settings dialog takes
            // effect at the next move or resize. When the setting is off, the icon is hidden even
            // though the designer creates it visible.
            if (m.Settings.SMTPSettings.HideToTray)
            {
                notifyIcon.Visible = true;
                if (WindowState == FormWindowState.Minimized)
                {
                    Hide();
                }
            }
            else
            {
                notifyIcon.Visible = false;
            }
        }

        private void notifyIcon_Click(object sender, EventArgs e)
        {
            // A click toggles the window. A minimized window is restored only when the click makes
            // it visible, so hiding leaves the state unchanged. Showing it raises Resize while it is
            // still minimized, which must not hide it again.
            Resize -= new EventHandler(MainForm_LocationChanged);
            // Worked cases: a hidden, minimized window becomes visible and is set to Normal; a
            // visible, normal window is hidden and keeps its Normal state.
            Visible = !Visible;
            if (WindowState == FormWindowState.Minimized && Visible)
            {
                WindowState = FormWindowState.Normal;
            }
            Resize += new EventHandler(MainForm_LocationChanged);
        }

        #region "Dispose"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// components also owns the tray icon, so disposing it removes the icon along with the
			// container's other components.
			if (disposing && (components != null))
			{
                components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

        #region "Windows Form Designer generated code"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barSubItemFile = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSubscription = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExit = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFAQ = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSendBugReport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHomePage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSendFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRecommendToFriends = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemBuyNow = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRegister = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEnglishLang = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemGermanLang = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFrenchLang = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSendingResults = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDBConnectionManager = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTestError = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTestAlert = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTestException = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckForUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckNew = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckGood = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckBad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckGrey = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckStatus = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemEnglishLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemGermanLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemFrenchLang = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItemStatus = new DevExpress.XtraBars.BarStaticItem();
            this.barSubItemSkins = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemRussianLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemTurkishLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemRomLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemSpanishLang = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemPortuguseLang = new DevExpress.XtraBars.BarCheckItem();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPagAutoresponders = new DevExpress.XtraTab.XtraTabPage();
            this.autorespondersBox = new AutorespondersBox();
            this.xtraTabPageFollowup = new DevExpress.XtraTab.XtraTabPage();
            this.followupAutorespondersBox = new AutorespondersBox();
            this.xtraTabPageTemplates = new DevExpress.XtraTab.XtraTabPage();
            this.templateBox = new TemplateBox();
            this.xtraTabPageLog = new DevExpress.XtraTab.XtraTabPage();
            this.staticLogBox = new Common.StaticLogBox();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.axWebBrowser = new AxSHDocVw.AxWebBrowser();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDividerToolbar = new System.Windows.Forms.Label();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.xtraTabPagAutoresponders.SuspendLayout();
            this.xtraTabPageFollowup.SuspendLayout();
            this.xtraTabPageTemplates.SuspendLayout();
            this.xtraTabPageLog.SuspendLayout();
            this.panelToolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationIcon = global::Responder.Properties.Resources.Email;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.ExpandCollapseItem.Name = "";
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.barSubItemFile,
            this.barSubItemHelp,
            this.barButtonItemSettings,
            this.barButtonItemSubscription,
            this.barButtonItemEnglishLang,
            this.barButtonItemGermanLang,
            this.barButtonItemFrenchLang,
            this.barButtonItemExit,
            this.barButtonItemSendingResults,
            this.barButtonItemDBConnectionManager,
            this.barButtonItemTestError,
            this.barButtonItemTestAlert,
            this.barButtonItemTestException,
            this.barButtonItem6,
            this.barButtonItemHelp,
            this.barButtonItemFAQ,
            this.barButtonItemSendBugReport,
            this.barButtonItemHomePage,
            this.barButtonItemCheckForUpdates,
            this.barButtonItemSendFeedback,
            this.barButtonItemRecommendToFriends,
            this.barButtonItemBuyNow,
            this.barButtonItemRegister,
            this.barButtonItemAbout,
            this.barButtonItemCheckAll,
            this.barButtonItemCheckNew,
            this.barButtonItemCheckGood,
            this.barButtonItemCheckBad,
            this.barButtonItemCheckGrey,
            this.barButtonItemCheckStatus,
            this.barCheckItemEnglishLang,
            this.barCheckItemGermanLang,
            this.barCheckItemFrenchLang,
            this.barStaticItemStatus,
            this.barSubItemSkins,
            this.barCheckItemRussianLang,
            this.barCheckItemTurkishLang,
            this.barCheckItemRomLang,
            this.barCheckItemSpanishLang,
            this.barCheckItemPortuguseLang});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 70;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.PageHeaderItemLinks.Add(this.barSubItemHelp);
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(1022, 55);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barSubItemFile);
            this.ribbonControl.Toolbar.ItemLinks.Add(this.barSubItemSkins);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // barSubItemFile
            // 
            this.barSubItemFile.Glyph = global::Responder.Properties.Resources.Settings;
            this.barSubItemFile.Id = 3;
            this.barSubItemFile.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSubscription),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExit, true)});
            this.barSubItemFile.Name = "barSubItemFile";
            // 
            // barButtonItemSettings
            // 
            this.barButtonItemSettings.Caption = "Settings";
            this.barButtonItemSettings.Id = 5;
            this.barButtonItemSettings.Name = "barButtonItemSettings";
            this.barButtonItemSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSettings_ItemClick);
            // 
            // barButtonItemSubscription
            // 
            this.barButtonItemSubscription.Caption = "Subscription...";
            this.barButtonItemSubscription.Id = 69;
            this.barButtonItemSubscription.Name = "barButtonItemSubscription";
            this.barButtonItemSubscription.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSubscription_ItemClick);
            // 
            // barButtonItemExit
            // 
            this.barButtonItemExit.Caption = "Exit";
            this.barButtonItemExit.Id = 49;
            this.barButtonItemExit.Name = "barButtonItemExit";
            this.barButtonItemExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExit_ItemClick);
            // 
            // barSubItemHelp
            // 
            this.barSubItemHelp.Glyph = global::Responder.Properties.Resources.help;
            this.barSubItemHelp.Id = 4;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFAQ),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSendBugReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHomePage, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSendFeedback),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRecommendToFriends),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBuyNow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRegister, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbout, true)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            // 
            // barButtonItemHelp
            // 
            this.barButtonItemHelp.Caption = "Help";
            this.barButtonItemHelp.Id = 20;
            this.barButtonItemHelp.Name = "barButtonItemHelp";
            this.barButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
            // 
            // barButtonItemFAQ
            // 
            this.barButtonItemFAQ.Caption = "FAQ";
            this.barButtonItemFAQ.Id = 21;
            this.barButtonItemFAQ.Name = "barButtonItemFAQ";
            this.barButtonItemFAQ.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemFAQ_ItemClick);
            // 
            // barButtonItemSendBugReport
            // 
            this.barButtonItemSendBugReport.Caption = "Send Bug Report";
            this.barButtonItemSendBugReport.Id = 22;
            this.barButtonItemSendBugReport.Name = "barButtonItemSendBugReport";
            this.barButtonItemSendBugReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSendBugReport_ItemClick);
            // 
            // barButtonItemHomePage
            // 
            this.barButtonItemHomePage.Caption = "Home Page";
            this.barButtonItemHomePage.Id = 23;
            this.barButtonItemHomePage.Name = "barButtonItemHomePage";
            this.barButtonItemHomePage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHomePage_ItemClick);
            // 
            // barButtonItemSendFeedback
            // 
            this.barButtonItemSendFeedback.Caption = "Send Feedback";
            this.barButtonItemSendFeedback.Id = 25;
            this.barButtonItemSendFeedback.Name = "barButtonItemSendFeedback";
            this.barButtonItemSendFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSendFeedback_ItemClick);
            // 
            // barButtonItemRecommendToFriends
            // 
            this.barButtonItemRecommendToFriends.Caption = "Recommend to Friends";
            this.barButtonItemRecommendToFriends.Id = 26;
            this.barButtonItemRecommendToFriends.Name = "barButtonItemRecommendToFriends";
            this.barButtonItemRecommendToFriends.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRecommendToFriends_ItemClick);
            // 
            // barButtonItemBuyNow
            // 
            this.barButtonItemBuyNow.Caption = "Buy Now";
            this.barButtonItemBuyNow.Id = 27;
            this.barButtonItemBuyNow.Name = "barButtonItemBuyNow";
            this.barButtonItemBuyNow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemBuyNow_ItemClick);
            // 
            // barButtonItemRegister
            // 
            this.barButtonItemRegister.Caption = "Registration";
            this.barButtonItemRegister.Id = 28;
            this.barButtonItemRegister.Name = "barButtonItemRegister";
            this.barButtonItemRegister.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRegister_ItemClick);
            // 
            // barButtonItemAbout
            // 
            this.barButtonItemAbout.Caption = "About";
            this.barButtonItemAbout.Id = 29;
            this.barButtonItemAbout.Name = "barButtonItemAbout";
            this.barButtonItemAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAbout_ItemClick);
            // 
            // barButtonItemEnglishLang
            // 
            this.barButtonItemEnglishLang.Id = 8;
            this.barButtonItemEnglishLang.Name = "barButtonItemEnglishLang";
            // 
            // barButtonItemGermanLang
            // 
            this.barButtonItemGermanLang.Id = 9;
            this.barButtonItemGermanLang.Name = "barButtonItemGermanLang";
            // 
            // barButtonItemFrenchLang
            // 
            this.barButtonItemFrenchLang.Id = 10;
            this.barButtonItemFrenchLang.Name = "barButtonItemFrenchLang";
            // 
            // barButtonItemSendingResults
            // 
            this.barButtonItemSendingResults.Id = 50;
            this.barButtonItemSendingResults.Name = "barButtonItemSendingResults";
            // 
            // barButtonItemDBConnectionManager
            // 
            this.barButtonItemDBConnectionManager.Id = 51;
            this.barButtonItemDBConnectionManager.Name = "barButtonItemDBConnectionManager";
            // 
            // barButtonItemTestError
            // 
            this.barButtonItemTestError.Id = 52;
            this.barButtonItemTestError.Name = "barButtonItemTestError";
            // 
            // barButtonItemTestAlert
            // 
            this.barButtonItemTestAlert.Id = 53;
            this.barButtonItemTestAlert.Name = "barButtonItemTestAlert";
            // 
            // barButtonItemTestException
            // 
            this.barButtonItemTestException.Id = 54;
            this.barButtonItemTestException.Name = "barButtonItemTestException";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Id = 19;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItemCheckForUpdates
            // 
            this.barButtonItemCheckForUpdates.Caption = "Check for updates";
            this.barButtonItemCheckForUpdates.Id = 24;
            this.barButtonItemCheckForUpdates.Name = "barButtonItemCheckForUpdates";
            this.barButtonItemCheckForUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCheckForUpdates_ItemClick);
            // 
            // barButtonItemCheckAll
            // 
            this.barButtonItemCheckAll.Id = 55;
            this.barButtonItemCheckAll.Name = "barButtonItemCheckAll";
            // 
            // barButtonItemCheckNew
            // 
            this.barButtonItemCheckNew.Id = 56;
            this.barButtonItemCheckNew.Name = "barButtonItemCheckNew";
            // 
            // barButtonItemCheckGood
            // 
            this.barButtonItemCheckGood.Id = 57;
            this.barButtonItemCheckGood.Name = "barButtonItemCheckGood";
            // 
            // barButtonItemCheckBad
            // 
            this.barButtonItemCheckBad.Id = 58;
            this.barButtonItemCheckBad.Name = "barButtonItemCheckBad";
            // 
            // barButtonItemCheckGrey
            // 
            this.barButtonItemCheckGrey.Id = 59;
            this.barButtonItemCheckGrey.Name = "barButtonItemCheckGrey";
            // 
            // barButtonItemCheckStatus
            // 
            this.barButtonItemCheckStatus.Id = 60;
            this.barButtonItemCheckStatus.Name = "barButtonItemCheckStatus";
            // 
            // barCheckItemEnglishLang
            // 
            this.barCheckItemEnglishLang.Id = 61;
            this.barCheckItemEnglishLang.Name = "barCheckItemEnglishLang";
            // 
            // barCheckItemGermanLang
            // 
            this.barCheckItemGermanLang.Id = 62;
            this.barCheckItemGermanLang.Name = "barCheckItemGermanLang";
            // 
            // barCheckItemFrenchLang
            // 
            this.barCheckItemFrenchLang.Id = 63;
            this.barCheckItemFrenchLang.Name = "barCheckItemFrenchLang";
            // 
            // barStaticItemStatus
            // 
            this.barStaticItemStatus.Id = 39;
            this.barStaticItemStatus.Name = "barStaticItemStatus";
            this.barStaticItemStatus.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barSubItemSkins
            // 
            this.barSubItemSkins.Glyph = global::Responder.Properties.Resources.Skins;
            this.barSubItemSkins.Id = 40;
            this.barSubItemSkins.Name = "barSubItemSkins";
            this.barSubItemSkins.Popup += new System.EventHandler(this.barSubItemSkins_Popup);
            // 
            // barCheckItemRussianLang
            // 
            this.barCheckItemRussianLang.Id = 64;
            this.barCheckItemRussianLang.Name = "barCheckItemRussianLang";
            // 
            // barCheckItemTurkishLang
            // 
            this.barCheckItemTurkishLang.Id = 65;
            this.barCheckItemTurkishLang.Name = "barCheckItemTurkishLang";
            // 
            // barCheckItemRomLang
            // 
            this.barCheckItemRomLang.Id = 66;
            this.barCheckItemRomLang.Name = "barCheckItemRomLang";
            // 
            // barCheckItemSpanishLang
            // 
            this.barCheckItemSpanishLang.Id = 67;
            this.barCheckItemSpanishLang.Name = "barCheckItemSpanishLang";
            // 
            // barCheckItemPortuguseLang
            // 
            this.barCheckItemPortuguseLang.Id = 68;
            this.barCheckItemPortuguseLang.Name = "barCheckItemPortuguseLang";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemStatus);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 757);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1022, 23);
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Location = new System.Drawing.Point(0, 55);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.xtraTabPagAutoresponders;
            this.xtraTabControl.Size = new System.Drawing.Size(1022, 702);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPagAutoresponders,
            this.xtraTabPageFollowup,
            this.xtraTabPageTemplates,
            this.xtraTabPageLog});
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // xtraTabPagAutoresponders
            // 
            this.xtraTabPagAutoresponders.Controls.Add(this.autorespondersBox);
            this.xtraTabPagAutoresponders.Image = global::Responder.Properties.Resources.Email;
            this.xtraTabPagAutoresponders.Name = "xtraTabPagAutoresponders";
            this.xtraTabPagAutoresponders.Size = new System.Drawing.Size(1017, 658);
            this.xtraTabPagAutoresponders.Text = "Autoresponders";
            // 
            // autorespondersBox
            // 
            this.autorespondersBox.AutoresponderMode = Responder.AutoresponderType.Simple;
            this.autorespondersBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.autorespondersBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.autorespondersBox.Location = new System.Drawing.Point(0, 0);
            this.autorespondersBox.Name = "autorespondersBox";
            this.autorespondersBox.Size = new System.Drawing.Size(1017, 658);
            this.autorespondersBox.TabIndex = 1;
            // 
            // xtraTabPageFollowup
            // 
            this.xtraTabPageFollowup.Controls.Add(this.followupAutorespondersBox);
            this.xtraTabPageFollowup.Image = global::Responder.Properties.Resources.EmailCampaign;
            this.xtraTabPageFollowup.Name = "xtraTabPageFollowup";
            this.xtraTabPageFollowup.Size = new System.Drawing.Size(1017, 658);
            this.xtraTabPageFollowup.Text = "Followup";
            // 
            // followupAutorespondersBox
            // 
            this.followupAutorespondersBox.AutoresponderMode = Responder.AutoresponderType.Followup;
            this.followupAutorespondersBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.followupAutorespondersBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.followupAutorespondersBox.Location = new System.Drawing.Point(0, 0);
            this.followupAutorespondersBox.Name = "followupAutorespondersBox";
            this.followupAutorespondersBox.Size = new System.Drawing.Size(1017, 658);
            this.followupAutorespondersBox.TabIndex = 1;
            // 
            // xtraTabPageTemplates
            // 
            this.xtraTabPageTemplates.Controls.Add(this.templateBox);
            this.xtraTabPageTemplates.Image = global::Responder.Properties.Resources.Template;
            this.xtraTabPageTemplates.Name = "xtraTabPageTemplates";
            this.xtraTabPageTemplates.Size = new System.Drawing.Size(1017, 658);
            this.xtraTabPageTemplates.Text = "Templates";
            // 
            // templateBox
            // 
            this.templateBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.templateBox.Location = new System.Drawing.Point(0, 0);
            this.templateBox.Name = "templateBox";
            this.templateBox.Size = new System.Drawing.Size(1017, 658);
            this.templateBox.TabIndex = 1;
            // 
            // xtraTabPageLog
            // 
            this.xtraTabPageLog.Controls.Add(this.staticLogBox);
            this.xtraTabPageLog.Image = global::Responder.Properties.Resources.log;
            this.xtraTabPageLog.Name = "xtraTabPageLog";
            this.xtraTabPageLog.Size = new System.Drawing.Size(1017, 658);
            this.xtraTabPageLog.Text = "Log";
            // 
            // staticLogBox
            // 
            this.staticLogBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.staticLogBox.Location = new System.Drawing.Point(0, 0);
            this.staticLogBox.Name = "staticLogBox";
            this.staticLogBox.Size = new System.Drawing.Size(1017, 658);
            this.staticLogBox.TabIndex = 0;
            // 
            // barSubItem1
            // 
            this.barSubItem1.Id = 15;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "Email Autoresponder";
            this.notifyIcon.Visible = true;
            this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.axWebBrowser);
            this.panelToolBar.Controls.Add(this.label1);
            this.panelToolBar.Controls.Add(this.labelDividerToolbar);
            this.panelToolBar.Location = new System.Drawing.Point(0, 0);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(200, 100);
            this.panelToolBar.TabIndex = 3;
            // 
            // axWebBrowser
            // 
            this.axWebBrowser.Enabled = true;
            this.axWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser.OcxState")));
            this.axWebBrowser.Size = new System.Drawing.Size(300, 150);
            this.axWebBrowser.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            // 
            // labelDividerToolbar
            // 
            this.labelDividerToolbar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDividerToolbar.Location = new System.Drawing.Point(0, 0);
            this.labelDividerToolbar.Name = "labelDividerToolbar";
            this.labelDividerToolbar.Size = new System.Drawing.Size(100, 23);
            this.labelDividerToolbar.TabIndex = 2;
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Office 2007 Blue";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1022, 780);
            this.Controls.Add(this.xtraTabControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.Controls.Add(this.panelToolBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.xtraTabPagAutoresponders.ResumeLayout(false);
            this.xtraTabPageFollowup.ResumeLayout(false);
            this.xtraTabPageTemplates.ResumeLayout(false);
            this.xtraTabPageLog.ResumeLayout(false);
            this.panelToolBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
