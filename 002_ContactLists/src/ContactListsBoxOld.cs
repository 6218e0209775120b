/*
 * A WinForms user control shows the contact lists of a Lists object in a ListView, one row per
 * list, and hands toolbar and drop-down menu commands to StaticLists.ListManager. Bind must run
 * first: it stores the Lists, rebuilds the database-switch menu, rebuilds the rows and restores a
 * selection. Each selection change goes through Refresh, which makes the selected row's list the
 * manager's SelectedList and binds the lower contactListBox to it. Commands that produce a list
 * rebind or rebuild the rows and then call SelectList, so the new list ends up selected and shown
 * below.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Common;
using ContactLists.Properties;

namespace ContactLists
{
	public class ContactListsBoxOld : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Parameterless delegate type used to marshal Update onto the UI thread from
		/// ThreadSafeUpdate.
		/// </summary>
		delegate void DelegateOnRefresh();
		private DelegateOnRefresh handleOnRefresh;

		/// <summary>
		/// Each row's Tag holds its List object, and handlers read the list back from it rather
		/// than from the row text.
		/// </summary>
		public ListView listView;
		private ColumnHeader columnName;
		private ColumnHeader columnComments;
		private ImageList imageList;
		public ToolBar toolBar;
		private ToolBarButton toolBarButtonNew;
		private ToolBarButton toolBarButtonRename;
		private ToolBarButton toolBarButton1;
		private ToolBarButton toolBarButtonImport;
		private ToolBarButton toolBarButtonExport;
		private ContextMenu contextMenuImport;
		private ContextMenu contextMenuExport;
		private MenuItem menuItemImportDatabase;
		private MenuItem menuItemImportExcel;
		private MenuItem menuItemImportOutlook;
		private MenuItem menuItemImportWAB;
		private MenuItem menuItemImportTextFile;
		private MenuItem menuItemExportDatabase;
		private MenuItem menuItemExportExcel;
		private MenuItem menuItemExportTextFile;
		/// <summary>
		/// Detail view for the list selected in listView; Refresh binds and unbinds it.
		/// </summary>
		public  ContactListBoxOld contactListBox;
		private ToolBarButton toolBarButtonRemove;
		private ImageList imageListViewItem;
		private ToolBarButton toolBarButton2;
		private ToolBarButton toolBarButtonClear;
		private ToolBarButton toolBarButtonExtract;
		private ContextMenu contextMenuExtract;
		private MenuItem menuItemExtractDublicates;
		private MenuItem menuItemExtractSurplus;
		private MenuItem menuItemExtractFromDomain;
		private MenuItem menuItem4;
		private MenuItem menuItemExtractSubscribed;
		private MenuItem menuItemExtractUnsubscribed;
		private ColumnHeader columnCount;
		private MenuItem menuItemExtractGood;
		private MenuItem menuItemExtractBad;
		private ContextMenu contextMenuListOperations;
		private MenuItem menuItem6;
		private MenuItem menuItemIntersection;
		private MenuItem menuItemUnion;
		private MenuItem menuItemSubstract;
		private MenuItem menuItemExactNumber;
		private MenuItem menuItem2;
		private MenuItem menuItemExtractSpecificStatus;
		private MenuItem menuItemSplit;
		private ToolBarButton toolBarButtonStatistics;
		private ToolBarButton toolBarButtonLists;
		private ToolBarButton toolBarButtonMoveList;
		private MenuItem menuItem3;
		private MenuItem menuItemIntersection2;
		private MenuItem menuItemUnion2;
		private MenuItem menuItemSubstract2;
		private MenuItem menuItemSplit2;
		private ToolBarButton toolBarButtonRemoveDuplicates;

        /// <summary>
        /// Index of the last selected row, recorded by Refresh; -1 until a row has been selected,
        /// and Bind uses it to restore the selection after a rebuild.
        /// </summary>
        int selected = -1;
		public ToolBarButton toolBarButtonStart;
		public ToolBarButton toolBarButtonStop;
		public ToolBarButton toolBarButtonClearResults;
		public ToolBarButton toolBarButtonMonitor;
		public ToolBarButton toolBarButtonSettings;
		private ToolBarButton toolBarButton3;
		private ToolBarButton toolBarButton4;
        private EmailStatisticsBox emailStatisticsBox;
        private Panel panelTop;
        private Splitter splitter1;
        private Splitter splitter2;

		/// <summary>
		/// Assigned only by Bind; Update, UpdateCount, LoadContactsDatabases and the
		/// database-switch handlers all dereference it, so Bind must be called before any of them.
		/// </summary>
		Lists lists;
		private MenuItem menuItemImportAnyFile;
		private MenuItem menuItemExtractNames;
		private ToolBarButton toolBarButtonSubscription;
		private ToolBarButton toolBarButton5;
		private ToolBarButton toolBarButtonSwitch;
		private ContextMenu contextMenuSwitchDatabase;
		private MenuItem menuItemMoveAll;
		private MenuItem menuItem5;

		public ContactListsBoxOld()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Update is bound to the delegate here so that ThreadSafeUpdate can pass it to Invoke.
            handleOnRefresh = new DelegateOnRefresh(Update);                    
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // Designer components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactListsBoxOld));
			this.listView = new System.Windows.Forms.ListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnCount = new System.Windows.Forms.ColumnHeader();
			this.columnComments = new System.Windows.Forms.ColumnHeader();
			this.imageListViewItem = new System.Windows.Forms.ImageList(this.components);
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBarButtonNew = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonRename = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonRemove = new System.Windows.Forms.ToolBarButton();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButtonClear = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonImport = new System.Windows.Forms.ToolBarButton();
			this.contextMenuImport = new System.Windows.Forms.ContextMenu();
			this.menuItemImportAnyFile = new System.Windows.Forms.MenuItem();
			this.menuItemImportTextFile = new System.Windows.Forms.MenuItem();
			this.menuItemImportDatabase = new System.Windows.Forms.MenuItem();
			this.menuItemImportExcel = new System.Windows.Forms.MenuItem();
			this.menuItemImportOutlook = new System.Windows.Forms.MenuItem();
			this.menuItemImportWAB = new System.Windows.Forms.MenuItem();
			this.toolBarButtonExport = new System.Windows.Forms.ToolBarButton();
			this.contextMenuExport = new System.Windows.Forms.ContextMenu();
			this.menuItemExportTextFile = new System.Windows.Forms.MenuItem();
			this.menuItemExportDatabase = new System.Windows.Forms.MenuItem();
			this.menuItemExportExcel = new System.Windows.Forms.MenuItem();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonStart = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonStop = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonClearResults = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonMonitor = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonStatistics = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonRemoveDuplicates = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSubscription = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonLists = new System.Windows.Forms.ToolBarButton();
			this.contextMenuListOperations = new System.Windows.Forms.ContextMenu();
			this.menuItemIntersection = new System.Windows.Forms.MenuItem();
			this.menuItemUnion = new System.Windows.Forms.MenuItem();
			this.menuItemSubstract = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemSplit = new System.Windows.Forms.MenuItem();
			this.toolBarButtonMoveList = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonExtract = new System.Windows.Forms.ToolBarButton();
			this.contextMenuExtract = new System.Windows.Forms.ContextMenu();
			this.menuItemMoveAll = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItemExtractDublicates = new System.Windows.Forms.MenuItem();
			this.menuItemExtractFromDomain = new System.Windows.Forms.MenuItem();
			this.menuItemExtractNames = new System.Windows.Forms.MenuItem();
			this.menuItemExtractSurplus = new System.Windows.Forms.MenuItem();
			this.menuItemSplit2 = new System.Windows.Forms.MenuItem();
			this.menuItemExactNumber = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemExtractSubscribed = new System.Windows.Forms.MenuItem();
			this.menuItemExtractUnsubscribed = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemExtractGood = new System.Windows.Forms.MenuItem();
			this.menuItemExtractBad = new System.Windows.Forms.MenuItem();
			this.menuItemExtractSpecificStatus = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemUnion2 = new System.Windows.Forms.MenuItem();
			this.menuItemSubstract2 = new System.Windows.Forms.MenuItem();
			this.menuItemIntersection2 = new System.Windows.Forms.MenuItem();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSwitch = new System.Windows.Forms.ToolBarButton();
			this.contextMenuSwitchDatabase = new System.Windows.Forms.ContextMenu();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSettings = new System.Windows.Forms.ToolBarButton();
			this.contactListBox = new ContactListBoxOld();
			this.panelTop = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.emailStatisticsBox = new Common.EmailStatisticsBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnName,
																					   this.columnCount,
																					   this.columnComments});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.StateImageList = this.imageListViewItem;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// columnName
			// 
			resources.ApplyResources(this.columnName, "columnName");
			// 
			// columnCount
			// 
			resources.ApplyResources(this.columnCount, "columnCount");
			// 
			// columnComments
			// 
			resources.ApplyResources(this.columnComments, "columnComments");
			// 
			// imageListViewItem
			// 
			this.imageListViewItem.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListViewItem.ImageStream")));
			this.imageListViewItem.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListViewItem.Images.SetKeyName(0, "");
			this.imageListViewItem.Images.SetKeyName(1, "");
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			// 
			// toolBarButtonNew
			// 
			resources.ApplyResources(this.toolBarButtonNew, "toolBarButtonNew");
			this.toolBarButtonNew.Name = "toolBarButtonNew";
			// 
			// toolBarButtonRename
			// 
			resources.ApplyResources(this.toolBarButtonRename, "toolBarButtonRename");
			this.toolBarButtonRename.Name = "toolBarButtonRename";
			// 
			// toolBarButtonRemove
			// 
			resources.ApplyResources(this.toolBarButtonRemove, "toolBarButtonRemove");
			this.toolBarButtonRemove.Name = "toolBarButtonRemove";
			// 
			// toolBar
			// 
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolBarButtonNew,
																					   this.toolBarButtonRename,
																					   this.toolBarButtonRemove,
																					   this.toolBarButtonClear,
																					   this.toolBarButton1,
																					   this.toolBarButtonImport,
																					   this.toolBarButtonExport,
																					   this.toolBarButton3,
																					   this.toolBarButtonStart,
																					   this.toolBarButtonStop,
																					   this.toolBarButtonClearResults,
																					   this.toolBarButtonMonitor,
																					   this.toolBarButtonStatistics,
																					   this.toolBarButton4,
																					   this.toolBarButtonRemoveDuplicates,
																					   this.toolBarButtonSubscription,
																					   this.toolBarButtonLists,
																					   this.toolBarButtonMoveList,
																					   this.toolBarButtonExtract,
																					   this.toolBarButton2,
																					   this.toolBarButtonSwitch,
																					   this.toolBarButton5,
																					   this.toolBarButtonSettings});
			this.toolBar.Divider = false;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarContactLists_ButtonClick);
			// 
			// toolBarButtonClear
			// 
			resources.ApplyResources(this.toolBarButtonClear, "toolBarButtonClear");
			this.toolBarButtonClear.Name = "toolBarButtonClear";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonImport
			// 
			this.toolBarButtonImport.DropDownMenu = this.contextMenuImport;
			resources.ApplyResources(this.toolBarButtonImport, "toolBarButtonImport");
			this.toolBarButtonImport.Name = "toolBarButtonImport";
			this.toolBarButtonImport.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// contextMenuImport
			// 
			this.contextMenuImport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemImportAnyFile,
																							   this.menuItemImportTextFile,
																							   this.menuItemImportDatabase,
																							   this.menuItemImportExcel,
																							   this.menuItemImportOutlook,
																							   this.menuItemImportWAB});
			// 
			// menuItemImportAnyFile
			// 
			this.menuItemImportAnyFile.Index = 0;
			resources.ApplyResources(this.menuItemImportAnyFile, "menuItemImportAnyFile");
			this.menuItemImportAnyFile.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemImportTextFile
			// 
			this.menuItemImportTextFile.Index = 1;
			resources.ApplyResources(this.menuItemImportTextFile, "menuItemImportTextFile");
			this.menuItemImportTextFile.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemImportDatabase
			// 
			this.menuItemImportDatabase.Index = 2;
			resources.ApplyResources(this.menuItemImportDatabase, "menuItemImportDatabase");
			this.menuItemImportDatabase.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemImportExcel
			// 
			this.menuItemImportExcel.Index = 3;
			resources.ApplyResources(this.menuItemImportExcel, "menuItemImportExcel");
			this.menuItemImportExcel.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemImportOutlook
			// 
			this.menuItemImportOutlook.Index = 4;
			resources.ApplyResources(this.menuItemImportOutlook, "menuItemImportOutlook");
			this.menuItemImportOutlook.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// menuItemImportWAB
			// 
			this.menuItemImportWAB.Index = 5;
			resources.ApplyResources(this.menuItemImportWAB, "menuItemImportWAB");
			this.menuItemImportWAB.Click += new System.EventHandler(this.menuItemImport_Click);
			// 
			// toolBarButtonExport
			// 
			this.toolBarButtonExport.DropDownMenu = this.contextMenuExport;
			resources.ApplyResources(this.toolBarButtonExport, "toolBarButtonExport");
			this.toolBarButtonExport.Name = "toolBarButtonExport";
			this.toolBarButtonExport.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// contextMenuExport
			// 
			this.contextMenuExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemExportTextFile,
																							   this.menuItemExportDatabase,
																							   this.menuItemExportExcel});
			// 
			// menuItemExportTextFile
			// 
			this.menuItemExportTextFile.Index = 0;
			resources.ApplyResources(this.menuItemExportTextFile, "menuItemExportTextFile");
			this.menuItemExportTextFile.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemExportDatabase
			// 
			this.menuItemExportDatabase.Index = 1;
			resources.ApplyResources(this.menuItemExportDatabase, "menuItemExportDatabase");
			this.menuItemExportDatabase.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemExportExcel
			// 
			this.menuItemExportExcel.Index = 2;
			resources.ApplyResources(this.menuItemExportExcel, "menuItemExportExcel");
			this.menuItemExportExcel.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonStart
			// 
			resources.ApplyResources(this.toolBarButtonStart, "toolBarButtonStart");
			this.toolBarButtonStart.Name = "toolBarButtonStart";
			this.toolBarButtonStart.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// toolBarButtonStop
			// 
			resources.ApplyResources(this.toolBarButtonStop, "toolBarButtonStop");
			this.toolBarButtonStop.Name = "toolBarButtonStop";
			// 
			// toolBarButtonClearResults
			// 
			resources.ApplyResources(this.toolBarButtonClearResults, "toolBarButtonClearResults");
			this.toolBarButtonClearResults.Name = "toolBarButtonClearResults";
			// 
			// toolBarButtonMonitor
			// 
			resources.ApplyResources(this.toolBarButtonMonitor, "toolBarButtonMonitor");
			this.toolBarButtonMonitor.Name = "toolBarButtonMonitor";
			// 
			// toolBarButtonStatistics
			// 
			resources.ApplyResources(this.toolBarButtonStatistics, "toolBarButtonStatistics");
			this.toolBarButtonStatistics.Name = "toolBarButtonStatistics";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonRemoveDuplicates
			// 
			resources.ApplyResources(this.toolBarButtonRemoveDuplicates, "toolBarButtonRemoveDuplicates");
			this.toolBarButtonRemoveDuplicates.Name = "toolBarButtonRemoveDuplicates";
			// 
			// toolBarButtonSubscription
			// 
			resources.ApplyResources(this.toolBarButtonSubscription, "toolBarButtonSubscription");
			this.toolBarButtonSubscription.Name = "toolBarButtonSubscription";
			// 
			// toolBarButtonLists
			// 
			this.toolBarButtonLists.DropDownMenu = this.contextMenuListOperations;
			resources.ApplyResources(this.toolBarButtonLists, "toolBarButtonLists");
			this.toolBarButtonLists.Name = "toolBarButtonLists";
			this.toolBarButtonLists.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// contextMenuListOperations
			// 
			this.contextMenuListOperations.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									   this.menuItemIntersection,
																									   this.menuItemUnion,
																									   this.menuItemSubstract,
																									   this.menuItem6,
																									   this.menuItemSplit});
			// 
			// menuItemIntersection
			// 
			this.menuItemIntersection.Index = 0;
			resources.ApplyResources(this.menuItemIntersection, "menuItemIntersection");
			this.menuItemIntersection.Click += new System.EventHandler(this.menuItemListOperations_Click);
			// 
			// menuItemUnion
			// 
			this.menuItemUnion.Index = 1;
			resources.ApplyResources(this.menuItemUnion, "menuItemUnion");
			this.menuItemUnion.Click += new System.EventHandler(this.menuItemListOperations_Click);
			// 
			// menuItemSubstract
			// 
			this.menuItemSubstract.Index = 2;
			resources.ApplyResources(this.menuItemSubstract, "menuItemSubstract");
			this.menuItemSubstract.Click += new System.EventHandler(this.menuItemListOperations_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 3;
			resources.ApplyResources(this.menuItem6, "menuItem6");
			// 
			// menuItemSplit
			// 
			this.menuItemSplit.Index = 4;
			resources.ApplyResources(this.menuItemSplit, "menuItemSplit");
			this.menuItemSplit.Click += new System.EventHandler(this.menuItemListOperations_Click);
			// 
			// toolBarButtonMoveList
			// 
			resources.ApplyResources(this.toolBarButtonMoveList, "toolBarButtonMoveList");
			this.toolBarButtonMoveList.Name = "toolBarButtonMoveList";
			// 
			// toolBarButtonExtract
			// 
			this.toolBarButtonExtract.DropDownMenu = this.contextMenuExtract;
			resources.ApplyResources(this.toolBarButtonExtract, "toolBarButtonExtract");
			this.toolBarButtonExtract.Name = "toolBarButtonExtract";
			this.toolBarButtonExtract.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// contextMenuExtract
			// 
			this.contextMenuExtract.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemMoveAll,
																							   this.menuItem5,
																							   this.menuItemExtractDublicates,
																							   this.menuItemExtractFromDomain,
																							   this.menuItemExtractNames,
																							   this.menuItemExtractSurplus,
																							   this.menuItemSplit2,
																							   this.menuItemExactNumber,
																							   this.menuItem4,
																							   this.menuItemExtractSubscribed,
																							   this.menuItemExtractUnsubscribed,
																							   this.menuItem2,
																							   this.menuItemExtractGood,
																							   this.menuItemExtractBad,
																							   this.menuItemExtractSpecificStatus,
																							   this.menuItem3,
																							   this.menuItemUnion2,
																							   this.menuItemSubstract2,
																							   this.menuItemIntersection2});
			// 
			// menuItemMoveAll
			// 
			this.menuItemMoveAll.Index = 0;
			resources.ApplyResources(this.menuItemMoveAll, "menuItemMoveAll");
			this.menuItemMoveAll.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			resources.ApplyResources(this.menuItem5, "menuItem5");
			// 
			// menuItemExtractDublicates
			// 
			this.menuItemExtractDublicates.Index = 2;
			resources.ApplyResources(this.menuItemExtractDublicates, "menuItemExtractDublicates");
			this.menuItemExtractDublicates.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractFromDomain
			// 
			this.menuItemExtractFromDomain.Index = 3;
			resources.ApplyResources(this.menuItemExtractFromDomain, "menuItemExtractFromDomain");
			this.menuItemExtractFromDomain.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractNames
			// 
			this.menuItemExtractNames.Index = 4;
			resources.ApplyResources(this.menuItemExtractNames, "menuItemExtractNames");
			this.menuItemExtractNames.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractSurplus
			// 
			this.menuItemExtractSurplus.Index = 5;
			resources.ApplyResources(this.menuItemExtractSurplus, "menuItemExtractSurplus");
			this.menuItemExtractSurplus.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemSplit2
			// 
			this.menuItemSplit2.Index = 6;
			resources.ApplyResources(this.menuItemSplit2, "menuItemSplit2");
			this.menuItemSplit2.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExactNumber
			// 
			this.menuItemExactNumber.Index = 7;
			resources.ApplyResources(this.menuItemExactNumber, "menuItemExactNumber");
			this.menuItemExactNumber.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 8;
			resources.ApplyResources(this.menuItem4, "menuItem4");
			// 
			// menuItemExtractSubscribed
			// 
			this.menuItemExtractSubscribed.Index = 9;
			resources.ApplyResources(this.menuItemExtractSubscribed, "menuItemExtractSubscribed");
			this.menuItemExtractSubscribed.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractUnsubscribed
			// 
			this.menuItemExtractUnsubscribed.Index = 10;
			resources.ApplyResources(this.menuItemExtractUnsubscribed, "menuItemExtractUnsubscribed");
			this.menuItemExtractUnsubscribed.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 11;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			// 
			// menuItemExtractGood
			// 
			this.menuItemExtractGood.Index = 12;
			resources.ApplyResources(this.menuItemExtractGood, "menuItemExtractGood");
			this.menuItemExtractGood.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractBad
			// 
			this.menuItemExtractBad.Index = 13;
			resources.ApplyResources(this.menuItemExtractBad, "menuItemExtractBad");
			this.menuItemExtractBad.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemExtractSpecificStatus
			// 
			this.menuItemExtractSpecificStatus.Index = 14;
			resources.ApplyResources(this.menuItemExtractSpecificStatus, "menuItemExtractSpecificStatus");
			this.menuItemExtractSpecificStatus.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 15;
			resources.ApplyResources(this.menuItem3, "menuItem3");
			// 
			// menuItemUnion2
			// 
			this.menuItemUnion2.Index = 16;
			resources.ApplyResources(this.menuItemUnion2, "menuItemUnion2");
			this.menuItemUnion2.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemSubstract2
			// 
			this.menuItemSubstract2.Index = 17;
			resources.ApplyResources(this.menuItemSubstract2, "menuItemSubstract2");
			this.menuItemSubstract2.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// menuItemIntersection2
			// 
			this.menuItemIntersection2.Index = 18;
			resources.ApplyResources(this.menuItemIntersection2, "menuItemIntersection2");
			this.menuItemIntersection2.Click += new System.EventHandler(this.menuItemExtract_Click);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButton2, "toolBarButton2");
			// 
			// toolBarButtonSwitch
			// 
			this.toolBarButtonSwitch.DropDownMenu = this.contextMenuSwitchDatabase;
			resources.ApplyResources(this.toolBarButtonSwitch, "toolBarButtonSwitch");
			this.toolBarButtonSwitch.Name = "toolBarButtonSwitch";
			this.toolBarButtonSwitch.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			// 
			// contextMenuSwitchDatabase
			// 
			this.contextMenuSwitchDatabase.Popup += new System.EventHandler(this.contextMenuSwitchDatabase_Popup);
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonSettings
			// 
			resources.ApplyResources(this.toolBarButtonSettings, "toolBarButtonSettings");
			this.toolBarButtonSettings.Name = "toolBarButtonSettings";
			// 
			// contactListBox
			// 
			resources.ApplyResources(this.contactListBox, "contactListBox");
			this.contactListBox.Name = "contactListBox";
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.listView);
			this.panelTop.Controls.Add(this.splitter2);
			this.panelTop.Controls.Add(this.emailStatisticsBox);
			this.panelTop.Controls.Add(this.toolBar);
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Name = "panelTop";
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// emailStatisticsBox
			// 
			resources.ApplyResources(this.emailStatisticsBox, "emailStatisticsBox");
			this.emailStatisticsBox.Name = "emailStatisticsBox";
			this.emailStatisticsBox.SetCheckBoxes = false;
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// ContactListsBox
			// 
			this.Controls.Add(this.contactListBox);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelTop);
			resources.ApplyResources(this, "$this");
			this.Name = "ContactListsBox";
			this.SizeChanged += new System.EventHandler(this.ContactListsBox_SizeChanged);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds a row whose three texts match the column order name, count, comments, and keeps
		/// the List in Tag. State image 0 marks an ordinary list; Update gives the recycle row
		/// image 1.
		/// </summary>
		private ListViewItem GetItem(List list)
		{
			ListViewItem item = new ListViewItem(new string[]{list.Name, list.Count.ToString(), list.Comments});
			item.Tag = list;
			item.StateImageIndex = 0;
			return item;
		}

		/// <summary>
		/// Rebuilds the database menu and the rows, then selects a row, which raises
		/// SelectedIndexChanged and so runs Refresh. With 5 rows and selected = 3, row 3 is
		/// reselected; if only 3 rows remain, or selected is 0 or -1, row 0 is selected instead.
		/// </summary>
		public void Bind(Lists lists)
		{
            try
            {
                this.lists = lists;
                LoadContactsDatabases();
                Update();

                if ( listView.Items.Count > 0 )
                {
                    if ( selected > 0 && selected < listView.Items.Count )
                        listView.Items[selected].Selected = true;
                    else
                        listView.Items[0].Selected = true;
                }
                // Moves keyboard focus to the list view after the rebuild.
                listView.Select();
            }
            catch ( Exception ex )
            {
                ExMgr.Error(ex);
            }
		}

		/// <summary>
		/// Creates one menu item per contacts database, each with the database name as its text.
		/// menuItemSwitchDatabase_Click looks the database up by that text, so names act as keys.
		/// Clearing first keeps repeated Bind calls from stacking duplicate items.
		/// </summary>
		public void LoadContactsDatabases()
		{
			EventHandler menuItemHandler = new EventHandler(menuItemSwitchDatabase_Click);
			
			contextMenuSwitchDatabase.MenuItems.Clear();

			for(int i=0; i<lists.ContactsDatabases.Count; i++)
			{
				ContactsDatabase cd = lists.ContactsDatabases[i];
				MenuItem mi = new MenuItem(cd.Name, menuItemHandler);
				mi.Text = cd.Name;
				contextMenuSwitchDatabase.MenuItems.Add(mi);
			}
		}

        /// <summary>
        /// Declaring Update with this signature hides Control.Update, so calls made through a
        /// Control reference reach the base method, not this one. It rebuilds every row: lists are
        /// added in collection order, except one named "Recycle", and lists.Recycle is then
        /// appended as the last row, so the recycle row appears once and at the end.
        /// </summary>
        public void Update()
        {
            try
            {
                listView.Items.Clear();

                for (int i = 0; i < lists.Count; i++)
                    if ("Recycle" != lists[i].Name) listView.Items.Add(GetItem(lists[i]));

                // The recycle row is built here rather than through GetItem so that it can get
                // state image 1.
                ListViewItem recycleItem = new ListViewItem(new string[] { lists.Recycle.Name, lists.Recycle.Count.ToString(), lists.Recycle.Comments });
                recycleItem.StateImageIndex = 1;
                recycleItem.Tag = lists.Recycle;
                listView.Items.Add(recycleItem);
            }
            catch ( Exception ex )
            {
                ExMgr.Alert(ex);
            }
        }

        /// <summary>
        /// Refreshes only the count column in place, pairing row i with index i and reading the
        /// count from the row's own Tag. The loop runs to lists.Count, and any exception on a row
        /// is swallowed. An index past the last row is therefore skipped silently, for example when
        /// rows have just been removed.
        /// </summary>
        public void UpdateCount()
        {
            for (int i = 0; i < lists.Count; i++)
            {
                try
                {
                   listView.Items[i].SubItems[1].Text = ((List)listView.Items[i].Tag).Count.ToString();
                }
                catch ( Exception ) { }
            }
        }

        /// <summary>
        /// Control.Invoke on the main form runs Update on the UI thread and blocks the caller until
        /// it finishes. Any failure, including one thrown inside Update, is shown through
        /// ExMgr.Alert.
        /// </summary>
        public void ThreadSafeUpdate()
        {
            try
            {
                StaticCommon.MainForm.Invoke(handleOnRefresh);
            }
            catch ( Exception ex )
            {
                ExMgr.Alert(ex);
            }
        }

		/// <summary>
		/// This signature hides Control.Refresh. With a row selected, it records the row index,
		/// makes the row's list the manager's SelectedList, adjusts the toolbar for it and binds
		/// contactListBox. With no selection it clears SelectedList and unbinds with null.
		/// </summary>
		public void Refresh()
		{
			if (listView.SelectedItems.Count > 0)
			{
				selected = listView.SelectedIndices[0];
				List selectedList = (List)listView.SelectedItems[0].Tag;
				StaticLists.ListManager.SelectedList = selectedList;
				
				UpdateToolBar(StaticLists.ListManager.SelectedList);

				contactListBox.Bind(StaticLists.ListManager.SelectedList, this, null);
			}
			else
			{
				StaticLists.ListManager.SelectedList = null;
				contactListBox.Unbind(StaticLists.ListManager.SelectedList);
			}
		}

		/// <summary>
		/// Runs on every selection change, including the change made when a new selection first
		/// deselects the old row.
		/// </summary>
		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            try
            {
                Refresh();
            }
            catch ( Exception ex )
            {
                ExMgr.Alert(ex);
            }
		}

		/// <summary>
		/// Keeps the list view's height at one third of the control's height, minus the toolbar.
		/// For example, a height of 600 with a 28-pixel toolbar gives 600/3 - 28 = 172.
		/// </summary>
		private void ContactListsBox_SizeChanged(object sender, System.EventArgs e)
		{
			listView.Size = new Size(listView.Size.Width, this.Size.Height/3 - toolBar.Size.Height);
		}

		/// <summary>
		/// Picks the command by comparing e.Button against each button field by reference.
		/// Separators and buttons not tested here do nothing.
		/// </summary>
		private void toolBarContactLists_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            try
            {
                if (e.Button == toolBarButtonNew)
                {
                    // A null result means no list was created, and the view is left as it is.
                    List newList = StaticLists.ListManager.NewList();
                    if (null != newList)
                    {
                        Bind(StaticLists.Lists);
                        SelectList(newList);
                    }
                }
                else if (e.Button == toolBarButtonRename)
                {
                    // The in-use check runs only when both delegates are assigned. If either is
                    // null, rename and remove go ahead without it.
                    if (listView.SelectedIndices.Count < 1)
                        return;
                    string listName = listView.SelectedItems[0].Text;

                    if (lists.isUsed != null && lists.isUsedByOptIn != null)
                    {
                        if (lists.isUsed(listName) || lists.isUsedByOptIn(listName))
                        {
                            Dialogs.ThreadSafeWarning(this, messages.List_is_in_use_);
                            return;
                        }
                    }

                    // The row index is read before RenameList is called. The new name is then
                    // copied from the manager's SelectedList, which Refresh set to this row's
                    // list.
                    int i = listView.SelectedIndices[0];
                    if (StaticLists.ListManager.RenameList((List)listView.SelectedItems[0].Tag))
                        listView.Items[i].SubItems[0].Text = StaticLists.ListManager.SelectedList.Name;
                }
                else if (e.Button == toolBarButtonRemove)
                {
                    if (listView.SelectedIndices.Count < 1)
                        return;
                    string listName = listView.SelectedItems[0].Text;

                    if (lists.isUsed != null && lists.isUsedByOptIn != null)
                    {
                        if (lists.isUsed(listName) || lists.isUsedByOptIn(listName))
                        {
                            Dialogs.ThreadSafeWarning(this, messages.List_is_in_use_);
                            return;
                        }
                    }

                    // The list is removed by its displayed name. On success the row is dropped and
                    // the counts are refreshed. For example, removing row 2 selects row 1, which
                    // triggers Refresh. Removing row 0 leaves nothing selected, so Rename and
                    // Remove are disabled and the detail view is unbound.
                    if (StaticLists.ListManager.RemoveList(listView.SelectedItems[0].Text))
                    {
                        int i = listView.SelectedIndices[0];
                        listView.Items.Remove(listView.SelectedItems[0]);
                        UpdateCount();
                        if (i > 0)
                            listView.Items[i - 1].Selected = true;
                        else
                        {
                            //disable buttons
                            toolBarButtonRemove.Enabled = false;
                            toolBarButtonRename.Enabled = false;
                            StaticLists.ListManager.SelectedList = null;
                            contactListBox.Unbind(StaticLists.ListManager.SelectedList); 
                        }
                    }
                }
                else if (e.Button == toolBarButtonSubscription)
                {
                    StaticLists.ListManager.ManageSubscription();
                    Refresh();
                }
                else if (e.Button == toolBarButtonMoveList)
                {
                    MoveList();
                }
                else if (e.Button == toolBarButtonClear) //RECYCLE
                {
                    // Clears through the manager, then refreshes the counts and rebinds the detail
                    // view so it shows the emptied list.
                    if (listView.SelectedItems.Count > 0)
                    {
                        StaticLists.ListManager.Clear();
                        UpdateCount(); contactListBox.Bind(StaticLists.ListManager.SelectedList, this, null);
                    }
                }
                else if (e.Button == toolBarButtonRemoveDuplicates)
                {
                    // The selected list is captured first because Bind rebuilds the rows, and
                    // SelectList then puts the same list back in view.
                    List list = StaticLists.ListManager.SelectedList;
                    StaticLists.ListManager.ExtractDublicates();
                    Bind(StaticLists.Lists);
                    SelectList(list);
                }
                else if (e.Button == toolBarButtonImport)
                {
                    // Opens the menu just under the button: the button's X, and its top plus its
                    // height. A button rectangle at (100, 0) with height 22 puts the menu at (100,
                    // 22). The same arithmetic is used for Export, Extract, Lists and Switch.
                    contextMenuImport.Show(toolBar, new Point(toolBarButtonImport.Rectangle.Location.X, toolBarButtonImport.Rectangle.Location.Y + toolBarButtonImport.Rectangle.Height));
                }
                else if (e.Button == toolBarButtonExport)
                {
                    contextMenuExport.Show(toolBar, new Point(toolBarButtonExport.Rectangle.Location.X, toolBarButtonExport.Rectangle.Location.Y + toolBarButtonExport.Rectangle.Height));
                }
                else if (e.Button == toolBarButtonExtract)
                {
                    contextMenuExtract.Show(toolBar, new Point(toolBarButtonExtract.Rectangle.Location.X, toolBarButtonExtract.Rectangle.Location.Y + toolBarButtonExtract.Rectangle.Height));
                }
                else if (e.Button == toolBarButtonLists)
                {
                    contextMenuListOperations.Show(toolBar, new Point(toolBarButtonLists.Rectangle.Location.X, toolBarButtonLists.Rectangle.Location.Y + toolBarButtonLists.Rectangle.Height));
                }
                else if (e.Button == toolBarButtonStatistics)
                {
                    // Statistics are shown for the manager's SelectedList, which is only
                    // meaningful when a row is selected.
                    if (listView.SelectedItems.Count > 0)
                    {
                        ListsStatisticsDlg statDialog = new ListsStatisticsDlg();
                        statDialog.Open(StaticLists.ListManager.SelectedList);
                    }
                }
                else if (e.Button == toolBarButtonSwitch)
                {
                    contextMenuSwitchDatabase.Show(toolBar, new Point(toolBarButtonSwitch.Rectangle.Location.X, toolBarButtonSwitch.Rectangle.Location.Y + toolBarButtonSwitch.Rectangle.Height));
                }
            }
            catch ( Exception ex )
            {
                ExMgr.Error(ex);
            }
		}

		/// <summary>
		/// Uses Update, not Bind, so the database menu is not rebuilt and the previous selection
		/// index is not restored before SelectList.
		/// </summary>
		private void MoveList()
		{
            try
            {
                List newList = StaticLists.ListManager.MoveList();
                if (null != newList)
                {
                    Update();
                    SelectList(newList);
                }
            }
            catch ( Exception ex )
            {
                ExMgr.Error(ex);
            }
		}
		
		/// <summary>
		/// Every import item shares this handler, and the clicked item picks the import.
		/// Afterwards, whatever list the manager holds as SelectedList is reselected after the rows
		/// are rebuilt.
		/// </summary>
		private void menuItemImport_Click(object sender, System.EventArgs e)
		{
            try
            {
                List list;
                MenuItem mi = (MenuItem)sender;
                if (mi == menuItemImportDatabase)
                    StaticLists.ListManager.ImportDB();
                else if (mi == menuItemImportExcel)
                    StaticLists.ListManager.ImportExcel();
                else if (mi == menuItemImportOutlook)
                    StaticLists.ListManager.ImportOutlook();
                else if (mi == menuItemImportWAB)
                    StaticLists.ListManager.ImportWAB();
                else if (mi == menuItemImportTextFile)
                    StaticLists.ListManager.ImportFromTextFile();
                else if (mi == menuItemImportAnyFile)
                    StaticLists.ListManager.ImportFromAnyFile();

                list = StaticLists.ListManager.SelectedList;
                if (null != list)
                {
                    Update();
                    SelectList(list);
                }
            }
            catch ( Exception ex )
            {
                 ExMgr.Error(ex);
            }
		}

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
            // Export needs a selected row and permission from the registration check; without it,
            // the registration message is shown and nothing is exported.
            if (listView.SelectedIndices.Count < 1) return;

            if (!ListsManager.Registration.CanSave)
            {
                ListsManager.Registration.YouCantSaveMessage();
                return;
            }
            
            MenuItem mi = (MenuItem)sender;
            if (mi == menuItemExportDatabase)
                StaticLists.ListManager.ExportDB();
            else if (mi == menuItemExportExcel)
                StaticLists.ListManager.ExportExcel();
            else if (mi == menuItemExportTextFile)
                StaticLists.ListManager.ExportToTextFile();
		}

		/// <summary>
		/// Finds the row by reference equality on Tag, not by name. Setting Selected already raises
		/// SelectedIndexChanged, and Refresh is then called again explicitly. The loop does not
		/// stop at the first match.
		/// </summary>
		public void SelectList(List list)
		{
			if (null == list) return;

			for (int i = 0; i < listView.Items.Count; i++)
			{
				if (listView.Items[i].Tag == list)
				{
					listView.Items[i].Selected = true;
					listView.Items[i].EnsureVisible();
					Refresh();
				}
			}
		}

		/// <summary>
		/// The recycle list is recognised by name: it cannot be removed or renamed, and for it the
		/// Clear button empties it. For any other list, the same button moves all addresses to the
		/// recycle list.
		/// </summary>
		public void UpdateToolBar(List list)
		{
			if (list.Name == "Recycle")
			{
				toolBarButtonRemove.Enabled = false;
				toolBarButtonRename.Enabled = false;
				toolBarButtonClear.Text = messages.Clear;
				toolBarButtonClear.ToolTipText = messages.Remove_all_addresses;
			}
			else
			{
				toolBarButtonRemove.Enabled = true;
				toolBarButtonRename.Enabled = true;
				toolBarButtonClear.Text = messages.Recycle;
				toolBarButtonClear.ToolTipText = messages.Remove_all_addresses_to_Recycle;
			}
		}

		/// <summary>
		/// Every extract item shares this handler. Move-all refreshes through MoveList itself and
		/// leaves list null, so it skips the Bind below. For any other item, a null result from the
		/// manager means nothing new to show.
		/// </summary>
		private void menuItemExtract_Click(object sender, System.EventArgs e)
		{
			if (listView.SelectedIndices.Count < 1) return;

			List list = null;
            
            MenuItem mi = (MenuItem)sender;
            if (mi == menuItemMoveAll)
               MoveList();
            else if (mi == menuItemExtractDublicates)
               list = StaticLists.ListManager.ExtractDublicates();
            else if (mi == menuItemExtractSurplus)
               list = StaticLists.ListManager.ExtractSurplus();
            else if (mi == menuItemExtractFromDomain)
               list = StaticLists.ListManager.ExtractFromDomain();
            else if (mi == menuItemExtractNames)
               list = StaticLists.ListManager.ExtractNames();
            else if (mi == menuItemExtractSubscribed)
               list = StaticLists.ListManager.ExtractSubscribedEmails();
            else if (mi == menuItemExtractUnsubscribed)
               list = StaticLists.ListManager.ExtractUnsubscribedEmails();
            else if (mi == menuItemExtractGood)
               list = StaticLists.ListManager.ExtractGoodEmails();
            else if (mi == menuItemExtractBad)
               list = StaticLists.ListManager.ExtractBadEmails();
            else if (mi == menuItemExactNumber)
               list = StaticLists.ListManager.ExtractExactNumber();
            else if (mi == menuItemExtractSpecificStatus)
               list = StaticLists.ListManager.ExtractSpecificStatus();
            else if (mi == menuItemIntersection2)
               list = StaticLists.ListManager.Intersection();
            else if (mi == menuItemUnion2)
               list = StaticLists.ListManager.MergeLists();
            else if (mi == menuItemSubstract2)
               list = StaticLists.ListManager.SubstractList();
            else if (mi == menuItemSplit2)
               list = StaticLists.ListManager.SplitList();
            
            if (null != list)
            {
               Bind(StaticLists.Lists);
               SelectList(list);
            }
		}

		/// <summary>
		/// Runs the same manager operations as the union, subtract, intersection and split items of
		/// the extract menu, through a separate drop-down.
		/// </summary>
		private void menuItemListOperations_Click(object sender, System.EventArgs e)
		{
			if (listView.SelectedIndices.Count < 1) return;

			List list = null;

            MenuItem mi = (MenuItem)sender;
            if (mi == menuItemIntersection)
                list = StaticLists.ListManager.Intersection();
            else if (mi == menuItemUnion)
                list = StaticLists.ListManager.MergeLists();
            else if (mi == menuItemSubstract)
                list = StaticLists.ListManager.SubstractList();
            else if (mi == menuItemSplit)
                list = StaticLists.ListManager.SplitList();
    
            if (null != list)
            {
                Bind(StaticLists.Lists);
                SelectList(list);
            }
		}

		private void menuItemSwitchDatabase_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The database is looked up by the clicked item's text, which
                // LoadContactsDatabases set to the database name.
                ContactsDatabase cdb = lists.ContactsDatabases[((MenuItem)sender).Text];
                // The current database is switched first, then the lists are closed and reopened
                // on it, and Bind rebuilds the menu, the rows and the selection for the new
                // contents.
                lists.ContactsDatabases.Current = cdb;
                lists.Close();
                lists.Open(cdb);
                Bind(lists);
            }
            catch ( Exception ex )
            {
                ExMgr.Alert(ex);
            }
		}

		/// <summary>
		/// Before the menu opens, it ticks the item whose text equals the current database's name
		/// and unticks the rest.
		/// </summary>
		private void contextMenuSwitchDatabase_Popup(object sender, System.EventArgs e)
		{
			foreach(MenuItem mi in contextMenuSwitchDatabase.MenuItems)
			{
				mi.Checked = mi.Text == lists.ContactsDatabases.Current.Name;
			}
		}
	}
}
