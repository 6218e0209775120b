/*
 * Shows the lists of the open contacts database in a grid with a ribbon of commands, and shows the
 * focused list's contacts in the embedded ContactListBox. Bind stores the Lists object, rebuilds
 * the database-switch menu and refills the DataTable dtLists that feeds the grid. Focusing a grid
 * row publishes that list as StaticLists.ListManager.SelectedList, and most ribbon handlers then
 * act on it through ListManager before rebuilding or reselecting grid rows. The fields rowIndex,
 * row and listName cache the focused row, and the Edit and Delete handlers read them, so a row
 * must have been focused first. Calls from other threads go through ThreadSafeUpdate, which runs
 * UpdateLists on the main form's thread.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.ComponentModel.Design;
using System.Windows.Forms;

#endregion

namespace ContactLists
{
	public class ContactListsBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ImageList imageListViewItem;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraBars.BarButtonItem barButtonItemNew;
		private DevExpress.XtraBars.BarButtonItem barButtonItemEdit;
		private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
		private DevExpress.XtraBars.BarButtonItem barButtonItemClear;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImport;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExport;
		public DevExpress.XtraBars.BarButtonItem barButtonItemStart;
		public DevExpress.XtraBars.BarButtonItem barButtonItemStop;
		public DevExpress.XtraBars.BarButtonItem barButtonItemClearResults;
		public DevExpress.XtraBars.BarButtonItem barButtonItemMonitor;
		public DevExpress.XtraBars.BarButtonItem barButtonItemStatistics;
		private DevExpress.XtraBars.BarButtonItem barButtonItemRemoveDuplicates;
		private DevExpress.XtraBars.PopupMenu popupMenuExport;
		private DevExpress.XtraBars.BarButtonItem barButtonItemSubscription;
		private DevExpress.XtraBars.BarButtonItem barButtonItemTools;
		private DevExpress.XtraBars.BarButtonItem barButtonItemSwitchDB;
		public DevExpress.XtraBars.BarButtonItem barButtonItemSettings;
		private DevExpress.XtraBars.PopupMenu popupMenuTools;
		private DevExpress.XtraBars.PopupMenu popupMenuSwitchDatabase;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportAnyFile;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportTxt;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportDB;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportExcel;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportOutlook;
		private DevExpress.XtraBars.BarButtonItem barButtonItemImportWAB;
		private DevExpress.XtraBars.PopupMenu popupMenuImport;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExportTxt;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExportDB;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExportExcel;
		private DevExpress.XtraBars.BarButtonItem barButtonItemToolsMove;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractDuplicates;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractDomains;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractNames;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractSurplus;
		private DevExpress.XtraBars.BarButtonItem barButtonItemSplitList;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractNumber;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractSubscribed;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractUnsubscribed;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractGood;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractBad;
		private DevExpress.XtraBars.BarButtonItem barButtonItemExtractSpecificStatus;
		private DevExpress.XtraBars.BarButtonItem barButtonItemMerge;
		private DevExpress.XtraBars.BarButtonItem barButtonItemSubstract;
		private DevExpress.XtraBars.BarButtonItem barButtonItemIntersection;
		public ContactListBox contactListBox;
		private DevExpress.XtraGrid.GridControl gridControlLists;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewLists;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Grid row handle of the focused list, set in gridViewLists_FocusedRowChanged; negative
		/// when no data row is focused.
		/// </summary>
		private int rowIndex;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
		public DevExpress.XtraBars.BarButtonItem barButtonItemRegister;

		/// <summary>
		/// Backs the grid; its column order (Image, Name, Count, Description) must match the array
		/// built by CreateListRow.
		/// </summary>
		private System.Data.DataTable dtLists = new System.Data.DataTable();
		/// <summary>
		/// Set by Bind and read by nearly every handler, so Bind must run before the user can
		/// interact.
		/// </summary>
		private Lists lists;
		/// <summary>
		/// Name of the focused list, cached by Refresh and replaced after an Edit renames the list.
		/// </summary>
		private string listName = "";
		/// <summary>
		/// DataRow of the focused list; Edit writes the new name and description into it and Delete
		/// removes it from dtLists.
		/// </summary>
		private System.Data.DataRow row;
		/// <summary>
		/// Points at UpdateLists so ThreadSafeUpdate can pass it to Control.Invoke.
		/// </summary>
		private DelegateOnRefresh handleOnRefresh;
		private delegate void DelegateOnRefresh(Lists lists);

		public ContactListsBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			handleOnRefresh = new DelegateOnRefresh(UpdateLists);

			// Image holds 0 for ordinary lists and 1 for Recycle, and gridColumn4 shows it through
			// the image combo editor.
			dtLists.Columns.Add("Image", typeof(int));
			dtLists.Columns.Add("Name", typeof(string));
			dtLists.Columns.Add("Count", typeof(int));
			dtLists.Columns.Add("Description", typeof(string));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are freed only when called from Dispose(), not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactListsBox));
			this.imageListViewItem = new System.Windows.Forms.ImageList(this.components);
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panelTop = new System.Windows.Forms.Panel();
			this.gridControlLists = new DevExpress.XtraGrid.GridControl();
			this.gridViewLists = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemEdit = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemClear = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImport = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuImport = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barButtonItemImportAnyFile = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImportTxt = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImportDB = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImportExcel = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImportOutlook = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemImportWAB = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExport = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuExport = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barButtonItemExportTxt = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExportDB = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExportExcel = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemStart = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemStop = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemClearResults = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemMonitor = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemStatistics = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRemoveDuplicates = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSubscription = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemTools = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barButtonItemToolsMove = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractDomains = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractDuplicates = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractNames = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractSurplus = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSplitList = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractNumber = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractSubscribed = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractUnsubscribed = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractGood = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractBad = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemExtractSpecificStatus = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemMerge = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemIntersection = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSubstract = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSwitchDB = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuSwitchDatabase = new DevExpress.XtraBars.PopupMenu(this.components);
			this.barButtonItemSettings = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRegister = new DevExpress.XtraBars.BarButtonItem();
			this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.contactListBox = new ContactLists.ContactListBox();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlLists)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLists)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuImport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuSwitchDatabase)).BeginInit();
			this.SuspendLayout();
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
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Controls.Add(this.gridControlLists);
			this.panelTop.Controls.Add(this.splitter2);
			this.panelTop.Controls.Add(this.ribbonControl1);
			this.panelTop.Name = "panelTop";
			// 
			// gridControlLists
			// 
			resources.ApplyResources(this.gridControlLists, "gridControlLists");
			// 
			// 
			// 
			this.gridControlLists.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControlLists.EmbeddedNavigator.AccessibleDescription");
			this.gridControlLists.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlLists.EmbeddedNavigator.AccessibleName");
			this.gridControlLists.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridControlLists.EmbeddedNavigator.AllowHtmlTextInToolTip")));
			this.gridControlLists.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlLists.EmbeddedNavigator.Anchor")));
			this.gridControlLists.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlLists.EmbeddedNavigator.BackgroundImage")));
			this.gridControlLists.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridControlLists.EmbeddedNavigator.BackgroundImageLayout")));
			this.gridControlLists.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlLists.EmbeddedNavigator.ImeMode")));
			this.gridControlLists.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridControlLists.EmbeddedNavigator.TextLocation")));
			this.gridControlLists.EmbeddedNavigator.ToolTip = resources.GetString("gridControlLists.EmbeddedNavigator.ToolTip");
			this.gridControlLists.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControlLists.EmbeddedNavigator.ToolTipIconType")));
			this.gridControlLists.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridControlLists.EmbeddedNavigator.ToolTipTitle");
			this.gridControlLists.MainView = this.gridViewLists;
			this.gridControlLists.MenuManager = this.ribbonControl1;
			this.gridControlLists.Name = "gridControlLists";
			this.gridControlLists.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
			this.gridControlLists.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLists});
			// 
			// gridViewLists
			// 
			resources.ApplyResources(this.gridViewLists, "gridViewLists");
			this.gridViewLists.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn4,
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
			this.gridViewLists.GridControl = this.gridControlLists;
			this.gridViewLists.Name = "gridViewLists";
			this.gridViewLists.OptionsBehavior.Editable = false;
			this.gridViewLists.OptionsCustomization.AllowFilter = false;
			this.gridViewLists.OptionsCustomization.AllowGroup = false;
			this.gridViewLists.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewLists.OptionsView.ShowGroupPanel = false;
			this.gridViewLists.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewLists_FocusedRowChanged);
			// 
			// gridColumn4
			// 
			resources.ApplyResources(this.gridColumn4, "gridColumn4");
			this.gridColumn4.ColumnEdit = this.repositoryItemImageComboBox1;
			this.gridColumn4.FieldName = "Image";
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn4.OptionsColumn.ShowCaption = false;
			// 
			// repositoryItemImageComboBox1
			// 
			resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
			this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), ((object)(resources.GetObject("repositoryItemImageComboBox1.Items1"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), ((object)(resources.GetObject("repositoryItemImageComboBox1.Items4"))), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5"))))});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
			this.repositoryItemImageComboBox1.SmallImages = this.imageListViewItem;
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.FieldName = "Name";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn1.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "Count";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "Description";
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// ribbonControl1
			// 
			resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
			// 
			// 
			// 
			this.ribbonControl1.ExpandCollapseItem.AccessibleDescription = resources.GetString("ribbonControl1.ExpandCollapseItem.AccessibleDescription");
			this.ribbonControl1.ExpandCollapseItem.AccessibleName = resources.GetString("ribbonControl1.ExpandCollapseItem.AccessibleName");
			this.ribbonControl1.ExpandCollapseItem.Id = 0;
			this.ribbonControl1.ExpandCollapseItem.Name = "";
			this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barButtonItemNew,
            this.barButtonItemEdit,
            this.barButtonItemDelete,
            this.barButtonItemClear,
            this.barButtonItemImport,
            this.barButtonItemExport,
            this.barButtonItemStart,
            this.barButtonItemStop,
            this.barButtonItemClearResults,
            this.barButtonItemMonitor,
            this.barButtonItemStatistics,
            this.barButtonItemRemoveDuplicates,
            this.barButtonItemSubscription,
            this.barButtonItemTools,
            this.barButtonItemSwitchDB,
            this.barButtonItemSettings,
            this.barButtonItemImportAnyFile,
            this.barButtonItemImportTxt,
            this.barButtonItemImportDB,
            this.barButtonItemImportExcel,
            this.barButtonItemImportOutlook,
            this.barButtonItemImportWAB,
            this.barButtonItemExportTxt,
            this.barButtonItemExportDB,
            this.barButtonItemExportExcel,
            this.barButtonItemToolsMove,
            this.barButtonItemExtractDuplicates,
            this.barButtonItemExtractDomains,
            this.barButtonItemExtractNames,
            this.barButtonItemExtractSurplus,
            this.barButtonItemSplitList,
            this.barButtonItemExtractNumber,
            this.barButtonItemExtractSubscribed,
            this.barButtonItemExtractUnsubscribed,
            this.barButtonItemExtractGood,
            this.barButtonItemExtractBad,
            this.barButtonItemExtractSpecificStatus,
            this.barButtonItemMerge,
            this.barButtonItemSubstract,
            this.barButtonItemIntersection,
            this.barButtonItemRegister});
			this.ribbonControl1.MaxItemId = 41;
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
			this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
			this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below;
			// 
			// barButtonItemNew
			// 
			resources.ApplyResources(this.barButtonItemNew, "barButtonItemNew");
			this.barButtonItemNew.Id = 0;
			this.barButtonItemNew.LargeGlyph = global::ContactLists.Properties.Resources.New;
			this.barButtonItemNew.Name = "barButtonItemNew";
			this.barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemEdit
			// 
			resources.ApplyResources(this.barButtonItemEdit, "barButtonItemEdit");
			this.barButtonItemEdit.Id = 1;
			this.barButtonItemEdit.LargeGlyph = global::ContactLists.Properties.Resources.Edit;
			this.barButtonItemEdit.Name = "barButtonItemEdit";
			this.barButtonItemEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemDelete
			// 
			resources.ApplyResources(this.barButtonItemDelete, "barButtonItemDelete");
			this.barButtonItemDelete.Id = 2;
			this.barButtonItemDelete.LargeGlyph = global::ContactLists.Properties.Resources.Delete;
			this.barButtonItemDelete.Name = "barButtonItemDelete";
			this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemClear
			// 
			resources.ApplyResources(this.barButtonItemClear, "barButtonItemClear");
			this.barButtonItemClear.Id = 3;
			this.barButtonItemClear.LargeGlyph = global::ContactLists.Properties.Resources.Recycle;
			this.barButtonItemClear.Name = "barButtonItemClear";
			this.barButtonItemClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemImport
			// 
			resources.ApplyResources(this.barButtonItemImport, "barButtonItemImport");
			this.barButtonItemImport.ActAsDropDown = true;
			this.barButtonItemImport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItemImport.DropDownControl = this.popupMenuImport;
			this.barButtonItemImport.Id = 4;
			this.barButtonItemImport.LargeGlyph = global::ContactLists.Properties.Resources.Import;
			this.barButtonItemImport.Name = "barButtonItemImport";
			// 
			// popupMenuImport
			// 
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportAnyFile);
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportTxt);
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportDB);
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportExcel);
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportOutlook);
			this.popupMenuImport.ItemLinks.Add(this.barButtonItemImportWAB);
			this.popupMenuImport.Name = "popupMenuImport";
			this.popupMenuImport.Ribbon = this.ribbonControl1;
			// 
			// barButtonItemImportAnyFile
			// 
			resources.ApplyResources(this.barButtonItemImportAnyFile, "barButtonItemImportAnyFile");
			this.barButtonItemImportAnyFile.Id = 16;
			this.barButtonItemImportAnyFile.Name = "barButtonItemImportAnyFile";
			this.barButtonItemImportAnyFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemImportTxt
			// 
			resources.ApplyResources(this.barButtonItemImportTxt, "barButtonItemImportTxt");
			this.barButtonItemImportTxt.Id = 17;
			this.barButtonItemImportTxt.Name = "barButtonItemImportTxt";
			this.barButtonItemImportTxt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemImportDB
			// 
			resources.ApplyResources(this.barButtonItemImportDB, "barButtonItemImportDB");
			this.barButtonItemImportDB.Id = 18;
			this.barButtonItemImportDB.Name = "barButtonItemImportDB";
			this.barButtonItemImportDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemImportExcel
			// 
			resources.ApplyResources(this.barButtonItemImportExcel, "barButtonItemImportExcel");
			this.barButtonItemImportExcel.Id = 19;
			this.barButtonItemImportExcel.Name = "barButtonItemImportExcel";
			this.barButtonItemImportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemImportOutlook
			// 
			resources.ApplyResources(this.barButtonItemImportOutlook, "barButtonItemImportOutlook");
			this.barButtonItemImportOutlook.Id = 20;
			this.barButtonItemImportOutlook.Name = "barButtonItemImportOutlook";
			this.barButtonItemImportOutlook.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemImportWAB
			// 
			resources.ApplyResources(this.barButtonItemImportWAB, "barButtonItemImportWAB");
			this.barButtonItemImportWAB.Id = 21;
			this.barButtonItemImportWAB.Name = "barButtonItemImportWAB";
			this.barButtonItemImportWAB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonImport_ItemClick);
			// 
			// barButtonItemExport
			// 
			resources.ApplyResources(this.barButtonItemExport, "barButtonItemExport");
			this.barButtonItemExport.ActAsDropDown = true;
			this.barButtonItemExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItemExport.DropDownControl = this.popupMenuExport;
			this.barButtonItemExport.Id = 5;
			this.barButtonItemExport.LargeGlyph = global::ContactLists.Properties.Resources.Export;
			this.barButtonItemExport.Name = "barButtonItemExport";
			// 
			// popupMenuExport
			// 
			this.popupMenuExport.ItemLinks.Add(this.barButtonItemExportTxt);
			this.popupMenuExport.ItemLinks.Add(this.barButtonItemExportDB);
			this.popupMenuExport.ItemLinks.Add(this.barButtonItemExportExcel);
			this.popupMenuExport.Name = "popupMenuExport";
			this.popupMenuExport.Ribbon = this.ribbonControl1;
			// 
			// barButtonItemExportTxt
			// 
			resources.ApplyResources(this.barButtonItemExportTxt, "barButtonItemExportTxt");
			this.barButtonItemExportTxt.Id = 22;
			this.barButtonItemExportTxt.Name = "barButtonItemExportTxt";
			this.barButtonItemExportTxt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExport_ItemClick);
			// 
			// barButtonItemExportDB
			// 
			resources.ApplyResources(this.barButtonItemExportDB, "barButtonItemExportDB");
			this.barButtonItemExportDB.Id = 23;
			this.barButtonItemExportDB.Name = "barButtonItemExportDB";
			this.barButtonItemExportDB.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExport_ItemClick);
			// 
			// barButtonItemExportExcel
			// 
			resources.ApplyResources(this.barButtonItemExportExcel, "barButtonItemExportExcel");
			this.barButtonItemExportExcel.Id = 24;
			this.barButtonItemExportExcel.Name = "barButtonItemExportExcel";
			this.barButtonItemExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExport_ItemClick);
			// 
			// barButtonItemStart
			// 
			resources.ApplyResources(this.barButtonItemStart, "barButtonItemStart");
			this.barButtonItemStart.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItemStart.Id = 6;
			this.barButtonItemStart.LargeGlyph = global::ContactLists.Properties.Resources.Send;
			this.barButtonItemStart.Name = "barButtonItemStart";
			// 
			// barButtonItemStop
			// 
			resources.ApplyResources(this.barButtonItemStop, "barButtonItemStop");
			this.barButtonItemStop.Enabled = false;
			this.barButtonItemStop.Id = 7;
			this.barButtonItemStop.LargeGlyph = global::ContactLists.Properties.Resources.stop;
			this.barButtonItemStop.Name = "barButtonItemStop";
			// 
			// barButtonItemClearResults
			// 
			resources.ApplyResources(this.barButtonItemClearResults, "barButtonItemClearResults");
			this.barButtonItemClearResults.Id = 8;
			this.barButtonItemClearResults.LargeGlyph = global::ContactLists.Properties.Resources.Clear;
			this.barButtonItemClearResults.Name = "barButtonItemClearResults";
			// 
			// barButtonItemMonitor
			// 
			resources.ApplyResources(this.barButtonItemMonitor, "barButtonItemMonitor");
			this.barButtonItemMonitor.Enabled = false;
			this.barButtonItemMonitor.Id = 9;
			this.barButtonItemMonitor.LargeGlyph = global::ContactLists.Properties.Resources.Monitoring;
			this.barButtonItemMonitor.Name = "barButtonItemMonitor";
			// 
			// barButtonItemStatistics
			// 
			resources.ApplyResources(this.barButtonItemStatistics, "barButtonItemStatistics");
			this.barButtonItemStatistics.Id = 10;
			this.barButtonItemStatistics.LargeGlyph = global::ContactLists.Properties.Resources.Table;
			this.barButtonItemStatistics.Name = "barButtonItemStatistics";
			this.barButtonItemStatistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemRemoveDuplicates
			// 
			resources.ApplyResources(this.barButtonItemRemoveDuplicates, "barButtonItemRemoveDuplicates");
			this.barButtonItemRemoveDuplicates.Id = 11;
			this.barButtonItemRemoveDuplicates.LargeGlyph = global::ContactLists.Properties.Resources.Diplicates;
			this.barButtonItemRemoveDuplicates.Name = "barButtonItemRemoveDuplicates";
			this.barButtonItemRemoveDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemSubscription
			// 
			resources.ApplyResources(this.barButtonItemSubscription, "barButtonItemSubscription");
			this.barButtonItemSubscription.Id = 12;
			this.barButtonItemSubscription.LargeGlyph = global::ContactLists.Properties.Resources.Subscription;
			this.barButtonItemSubscription.Name = "barButtonItemSubscription";
			this.barButtonItemSubscription.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemTools
			// 
			resources.ApplyResources(this.barButtonItemTools, "barButtonItemTools");
			this.barButtonItemTools.ActAsDropDown = true;
			this.barButtonItemTools.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItemTools.DropDownControl = this.popupMenuTools;
			this.barButtonItemTools.Id = 13;
			this.barButtonItemTools.LargeGlyph = global::ContactLists.Properties.Resources.Tools;
			this.barButtonItemTools.Name = "barButtonItemTools";
			// 
			// popupMenuTools
			// 
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemToolsMove);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractDomains, true);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractDuplicates);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractNames);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractSurplus);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemSplitList);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractNumber);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractSubscribed, true);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractUnsubscribed);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractGood, true);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractBad);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemExtractSpecificStatus);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemMerge, true);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemIntersection);
			this.popupMenuTools.ItemLinks.Add(this.barButtonItemSubstract);
			this.popupMenuTools.Name = "popupMenuTools";
			this.popupMenuTools.Ribbon = this.ribbonControl1;
			// 
			// barButtonItemToolsMove
			// 
			resources.ApplyResources(this.barButtonItemToolsMove, "barButtonItemToolsMove");
			this.barButtonItemToolsMove.Id = 25;
			this.barButtonItemToolsMove.Name = "barButtonItemToolsMove";
			this.barButtonItemToolsMove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractDomains
			// 
			resources.ApplyResources(this.barButtonItemExtractDomains, "barButtonItemExtractDomains");
			this.barButtonItemExtractDomains.Id = 27;
			this.barButtonItemExtractDomains.Name = "barButtonItemExtractDomains";
			this.barButtonItemExtractDomains.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractDuplicates
			// 
			resources.ApplyResources(this.barButtonItemExtractDuplicates, "barButtonItemExtractDuplicates");
			this.barButtonItemExtractDuplicates.Id = 26;
			this.barButtonItemExtractDuplicates.Name = "barButtonItemExtractDuplicates";
			this.barButtonItemExtractDuplicates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractNames
			// 
			resources.ApplyResources(this.barButtonItemExtractNames, "barButtonItemExtractNames");
			this.barButtonItemExtractNames.Id = 28;
			this.barButtonItemExtractNames.Name = "barButtonItemExtractNames";
			this.barButtonItemExtractNames.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractSurplus
			// 
			resources.ApplyResources(this.barButtonItemExtractSurplus, "barButtonItemExtractSurplus");
			this.barButtonItemExtractSurplus.Id = 29;
			this.barButtonItemExtractSurplus.Name = "barButtonItemExtractSurplus";
			this.barButtonItemExtractSurplus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemSplitList
			// 
			resources.ApplyResources(this.barButtonItemSplitList, "barButtonItemSplitList");
			this.barButtonItemSplitList.Id = 30;
			this.barButtonItemSplitList.Name = "barButtonItemSplitList";
			this.barButtonItemSplitList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractNumber
			// 
			resources.ApplyResources(this.barButtonItemExtractNumber, "barButtonItemExtractNumber");
			this.barButtonItemExtractNumber.Id = 31;
			this.barButtonItemExtractNumber.Name = "barButtonItemExtractNumber";
			this.barButtonItemExtractNumber.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractSubscribed
			// 
			resources.ApplyResources(this.barButtonItemExtractSubscribed, "barButtonItemExtractSubscribed");
			this.barButtonItemExtractSubscribed.Id = 32;
			this.barButtonItemExtractSubscribed.Name = "barButtonItemExtractSubscribed";
			this.barButtonItemExtractSubscribed.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractUnsubscribed
			// 
			resources.ApplyResources(this.barButtonItemExtractUnsubscribed, "barButtonItemExtractUnsubscribed");
			this.barButtonItemExtractUnsubscribed.Id = 33;
			this.barButtonItemExtractUnsubscribed.Name = "barButtonItemExtractUnsubscribed";
			this.barButtonItemExtractUnsubscribed.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractGood
			// 
			resources.ApplyResources(this.barButtonItemExtractGood, "barButtonItemExtractGood");
			this.barButtonItemExtractGood.Id = 34;
			this.barButtonItemExtractGood.Name = "barButtonItemExtractGood";
			this.barButtonItemExtractGood.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractBad
			// 
			resources.ApplyResources(this.barButtonItemExtractBad, "barButtonItemExtractBad");
			this.barButtonItemExtractBad.Id = 35;
			this.barButtonItemExtractBad.Name = "barButtonItemExtractBad";
			this.barButtonItemExtractBad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemExtractSpecificStatus
			// 
			resources.ApplyResources(this.barButtonItemExtractSpecificStatus, "barButtonItemExtractSpecificStatus");
			this.barButtonItemExtractSpecificStatus.Id = 36;
			this.barButtonItemExtractSpecificStatus.Name = "barButtonItemExtractSpecificStatus";
			this.barButtonItemExtractSpecificStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemMerge
			// 
			resources.ApplyResources(this.barButtonItemMerge, "barButtonItemMerge");
			this.barButtonItemMerge.Id = 37;
			this.barButtonItemMerge.Name = "barButtonItemMerge";
			this.barButtonItemMerge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemIntersection
			// 
			resources.ApplyResources(this.barButtonItemIntersection, "barButtonItemIntersection");
			this.barButtonItemIntersection.Id = 39;
			this.barButtonItemIntersection.Name = "barButtonItemIntersection";
			this.barButtonItemIntersection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemSubstract
			// 
			resources.ApplyResources(this.barButtonItemSubstract, "barButtonItemSubstract");
			this.barButtonItemSubstract.Id = 38;
			this.barButtonItemSubstract.Name = "barButtonItemSubstract";
			this.barButtonItemSubstract.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTools_ItemClick);
			// 
			// barButtonItemSwitchDB
			// 
			resources.ApplyResources(this.barButtonItemSwitchDB, "barButtonItemSwitchDB");
			this.barButtonItemSwitchDB.ActAsDropDown = true;
			this.barButtonItemSwitchDB.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.barButtonItemSwitchDB.DropDownControl = this.popupMenuSwitchDatabase;
			this.barButtonItemSwitchDB.Id = 14;
			this.barButtonItemSwitchDB.LargeGlyph = global::ContactLists.Properties.Resources.ContactList;
			this.barButtonItemSwitchDB.Name = "barButtonItemSwitchDB";
			// 
			// popupMenuSwitchDatabase
			// 
			this.popupMenuSwitchDatabase.Name = "popupMenuSwitchDatabase";
			this.popupMenuSwitchDatabase.Ribbon = this.ribbonControl1;
			this.popupMenuSwitchDatabase.Popup += new System.EventHandler(this.popupMenuSwitchDatabase_Popup);
			// 
			// barButtonItemSettings
			// 
			resources.ApplyResources(this.barButtonItemSettings, "barButtonItemSettings");
			this.barButtonItemSettings.Id = 15;
			this.barButtonItemSettings.LargeGlyph = global::ContactLists.Properties.Resources.Settings;
			this.barButtonItemSettings.Name = "barButtonItemSettings";
			this.barButtonItemSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Click);
			// 
			// barButtonItemRegister
			// 
			resources.ApplyResources(this.barButtonItemRegister, "barButtonItemRegister");
			this.barButtonItemRegister.Id = 40;
			this.barButtonItemRegister.LargeGlyph = ContactLists.Properties.Resources.help;
			this.barButtonItemRegister.Name = "barButtonItemRegister";
			// 
			// ribbonPage1
			// 
			this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
			this.ribbonPage1.Name = "ribbonPage1";
			resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemNew);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemEdit);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemDelete);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemClear);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemImport, true);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemExport);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemStart, true);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemStop);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemClearResults);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemMonitor);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemStatistics);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemRemoveDuplicates, true);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemSubscription);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemTools);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemSwitchDB);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemSettings, true);
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItemRegister, true);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.ShowCaptionButton = false;
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			this.splitter2.TabStop = false;
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// contactListBox
			// 
			resources.ApplyResources(this.contactListBox, "contactListBox");
			this.contactListBox.Name = "contactListBox";
			// 
			// ContactListsBox
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.contactListBox);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelTop);
			this.Name = "ContactListsBox";
			this.SizeChanged += new System.EventHandler(this.ContactListsBox_SizeChanged);
			this.panelTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlLists)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLists)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuImport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuSwitchDatabase)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the lists, then rebuilds the database menu and the grid; failures go to
		/// Common.ExMgr.Error instead of propagating.
		/// </summary>
		public void Bind(Lists lists)
		{
			try
			{
				this.lists = lists;
				// Must follow the assignment above, because LoadContactsDatabases reads
				// this.lists.
				LoadContactsDatabases();
				UpdateLists(lists);
			}
			catch (Exception exc)
			{
				Common.ExMgr.Error(exc);
			}
		}

		/// <summary>
		/// Adds one check item per contacts database, captioned with its name. subitem_Click looks
		/// the database up by that caption, so database names act as keys. A failure on one
		/// database raises an alert and the loop continues with the next.
		/// </summary>
		public void LoadContactsDatabases()
		{
			// Clearing first keeps items from piling up, because Bind, and so this method, runs
			// again after every switch and every new list.
			popupMenuSwitchDatabase.ItemLinks.Clear();
			for (int n = 0; n < lists.ContactsDatabases.Count; n++)
			{
				try
				{
					ContactsDatabase contactsDatabase = lists.ContactsDatabases[n];
					DevExpress.XtraBars.BarCheckItem menu = new DevExpress.XtraBars.BarCheckItem();
					menu.Caption = contactsDatabase.Name;
					menu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(subitem_Click);
					popupMenuSwitchDatabase.ItemLinks.Add(menu);
				}
				catch (Exception exc)
				{
					Common.ExMgr.Alert(exc);
				}
			}
		}

		/// <summary>
		/// Makes the clicked database current, closes the open one, opens the chosen one and
		/// rebinds so the menu and grid show the new database.
		/// </summary>
		private void subitem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				ContactsDatabase contactsDatabase = lists.ContactsDatabases[e.Item.Caption];
				lists.ContactsDatabases.Current = contactsDatabase;
				lists.Close();
				lists.Open(contactsDatabase);
				Bind(lists);
			}
			catch (Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}
		}

		/// <summary>
		/// Rebuilds every grid row. Recycle is skipped by name inside the loop and appended from
		/// lists.Recycle, so it appears once, at the bottom. Example: lists A, Recycle, B give rows
		/// A, B, Recycle.
		/// </summary>
		public void UpdateLists(Lists lists)
		{
			try
			{
				dtLists.Rows.Clear();
				for (int n = 0; n < lists.Count; n++)
				{
					if (lists[n].Name != "Recycle")
					{
						dtLists.Rows.Add(CreateListRow(lists[n], false));
					}
				}

				dtLists.Rows.Add(CreateListRow(lists.Recycle, true));

				gridControlLists.DataSource = dtLists;
			}
			catch (Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}
		}

		/// <summary>
		/// Column 0 selects the image: 1 for Recycle, 0 otherwise.
		/// </summary>
		private object[] CreateListRow(List list, bool isRecycle)
		{
			object[] row = new Object[4];
			row[0] = (isRecycle) ? 1 : 0;
			row[1] = list.Name;
			row[2] = list.Count.ToString();
			row[3] = list.Comments;
			return row;
		}

		/// <summary>
		/// Shows every list's count, since a change to one list's contacts can change another's (a
		/// delete moves them to Recycle). Any failure is ignored and leaves the counts unchanged.
		/// </summary>
		public void UpdateCount()
		{
			try
			{
				// Each row's Name is used as the key into lists, so grid names must match list
				// names.
				foreach (DataRow listRow in dtLists.Rows) listRow["Count"] = lists[listRow["Name"].ToString()].Count.ToString();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Called off the UI thread; Invoke waits until UpdateLists has run on the main form's
		/// thread.
		/// </summary>
		public void ThreadSafeUpdate(Lists lists)
		{
			try
			{
				Common.StaticCommon.MainForm.Invoke(handleOnRefresh, new object[] { lists });
			}
			catch (Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}
		}

		private void gridViewLists_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			try
			{
				rowIndex = e.FocusedRowHandle;
				// A negative handle means no data row is focused, so the contact box is emptied
				// instead of rebound.
				if (rowIndex >= 0)
				{
					Refresh();
				}
				else
				{
					contactListBox.Unbind(null);
				}
			}
			catch (Exception exc)
			{
				Common.ExMgr.Alert(exc);
			}
		}

		/// <summary>
		/// Reads the DataRow at rowIndex, resolves the list by name, publishes it as SelectedList,
		/// adjusts the toolbar and binds its contacts. rowIndex must be a valid data row handle,
		/// because GetRow's result is cast and dereferenced directly.
		/// </summary>
		public void Refresh()
		{
			this.row = ((gridViewLists.GetRow(rowIndex) as DataRowView).Row);
			listName = GetListName();
			List list = lists[listName];
			StaticLists.ListManager.SelectedList = list;
			UpdateToolBar(StaticLists.ListManager.SelectedList);
			contactListBox.Bind(StaticLists.ListManager.SelectedList, this, null);
		}

		private string GetListName()
		{
			return row["Name"].ToString();
		}

		private void ContactListsBox_SizeChanged(object sender, System.EventArgs e)
		{
		}

		private void MoveList()
		{
			try
			{
				// ListManager.MoveList returns the moved list, or null when there is nothing to
				// show.
				List list = StaticLists.ListManager.MoveList();

				if (list != null)
				{
					// Flagged before the grid is rebuilt and the list reselected, which rebinds
					// its contacts.
					list.needRefresh = true;
					UpdateLists(lists);
					SelectList(list);
				}
			}
			catch (Exception exc)
			{
				Common.ExMgr.Error(exc);
			}
		}

		/// <summary>
		/// Searches dtLists by name and focuses the matching row index. Changing the focus fires
		/// FocusedRowChanged, which runs Refresh. A null list or an unmatched name leaves the focus
		/// unchanged.
		/// </summary>
		public void SelectList(List list)
		{
			if (list == null) return;
			for (int n = 0; n < dtLists.Rows.Count; n++)
			{
				if (list.Name.Equals(dtLists.Rows[n]["Name"]))
				{
					gridViewLists.FocusedRowHandle = n;
					return;
				}
			}
		}

		/// <summary>
		/// Recycle cannot be edited or deleted. Its Clear button removes addresses outright, while
		/// on other lists Clear moves them to Recycle, so the caption and description are swapped
		/// to match.
		/// </summary>
		public void UpdateToolBar(List list)
		{
			if (list.Name == "Recycle")
			{
				barButtonItemDelete.Enabled = false;
				barButtonItemEdit.Enabled = false;
				barButtonItemClear.Caption = ContactLists.Properties.messages.Clear;
				barButtonItemClear.Description = ContactLists.Properties.messages.Remove_all_addresses;
			}
			else
			{
				barButtonItemDelete.Enabled = true;
				barButtonItemEdit.Enabled = true;
				barButtonItemClear.Caption = ContactLists.Properties.messages.Recycle;
				barButtonItemClear.Description = ContactLists.Properties.messages.Remove_all_addresses_to_Recycle;
			}
		}

		/// <summary>
		/// Dispatches on the clicked item; every exception is reported through Common.ExMgr.Error.
		/// </summary>
		private void barButtonItem_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (e.Item == barButtonItemNew)
				{
					// NewList returns null when no list was created; Bind rebuilds all rows anyway
					// and SelectList focuses the new one.
					List list = StaticLists.ListManager.NewList();
					if (list != null)
					{
						dtLists.Rows.Add(CreateListRow(list, false));
						Bind(StaticLists.Lists);
						SelectList(list);
					}
				}
				else if (e.Item == barButtonItemEdit)
				{
					// The in-use check runs only when both callbacks are assigned; if either is
					// null, editing proceeds unchecked.
					if (lists.isUsed != null && lists.isUsedByOptIn != null)
					{
						if (lists.isUsed(listName) || lists.isUsedByOptIn(listName))
						{
							Common.Dialogs.ThreadSafeWarning(this, ContactLists.Properties.messages.List_is_in_use_);
							return;
						}
					}
					// On success the grid row is updated in place from SelectedList, and listName
					// follows a rename.
					if (StaticLists.ListManager.EditList(lists[listName]))
					{
						row["Name"] = listName = StaticLists.ListManager.SelectedList.Name;
						row["Description"] = StaticLists.ListManager.SelectedList.Comments;
					}
				}
				else if (e.Item == barButtonItemDelete)
				{
					if (lists.isUsed != null && lists.isUsedByOptIn != null)
					{
						if (lists.isUsed(listName) || lists.isUsedByOptIn(listName))
						{
							Common.Dialogs.ThreadSafeWarning(this, ContactLists.Properties.messages.List_is_in_use_);
							return;
						}
					}
					if (StaticLists.ListManager.RemoveList(listName))
					{
						// Removing the row normally moves the focus and fires FocusedRowChanged,
						// which updates rowIndex. If rowIndex is unchanged, the next row slid into
						// the same handle and no event fired, so the handler is called by hand.
						// Example: deleting handle 1 of 3 makes the old row 2 handle 1, so the
						// manual call binds that list.
						int removedRow = rowIndex;
						dtLists.Rows.Remove(row);
						if (removedRow == rowIndex)
						{
							gridViewLists_FocusedRowChanged(null, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, rowIndex));
						}
					}
				}
				else if (e.Item == barButtonItemSubscription)
				{
					StaticLists.ListManager.ManageSubscription();
					// Rebinds the current list so the contact box shows the changed subscription
					// state.
					Refresh();
				}
				else if (e.Item == barButtonItemClear)
				{
					StaticLists.ListManager.Clear();
					// Clear can move contacts into Recycle, so every count is refreshed, then the
					// Recycle row's count is set again.
					UpdateCount();
					foreach (DataRow row in dtLists.Rows)
					{
						if (row["Name"].ToString() == "Recycle") row["Count"] = lists[row["Name"].ToString()].Count.ToString();
					}
					contactListBox.Bind(StaticLists.ListManager.SelectedList, this, null);
				}
				else if (e.Item == barButtonItemRemoveDuplicates)
				{
					// Captured before Bind, because rebuilding the rows can move the focus and
					// change SelectedList.
					List selectedList = StaticLists.ListManager.SelectedList;
					StaticLists.ListManager.ExtractDublicates();
					Bind(StaticLists.Lists);
					SelectList(selectedList);
				}
				else if (e.Item == barButtonItemStatistics)
				{
					ListsStatisticsDlg statDlg = new ListsStatisticsDlg();
					statDlg.Open(StaticLists.ListManager.SelectedList);
				}
			}
			catch (Exception exc)
			{
				Common.ExMgr.Error(exc);
			}
		}

		/// <summary>
		/// Runs each time the menu opens and checks only the item whose caption matches the current
		/// database's name.
		/// </summary>
		private void popupMenuSwitchDatabase_Popup(object sender, System.EventArgs e)
		{
			foreach (DevExpress.XtraBars.BarItemLink item in popupMenuSwitchDatabase.ItemLinks)
			{
				(item.Item as DevExpress.XtraBars.BarCheckItem).Checked = item.Item.Caption == lists.ContactsDatabases.Current.Name;
			}
		}

		private void barButtonImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (e.Item == barButtonItemImportDB)
				{
					StaticLists.ListManager.ImportDB();
				}
				else if (e.Item == barButtonItemImportExcel)
				{
					StaticLists.ListManager.ImportExcel();
				}
				else if (e.Item == barButtonItemImportOutlook)
				{
					StaticLists.ListManager.ImportOutlook();
				}
				else if (e.Item == barButtonItemImportWAB)
				{
					StaticLists.ListManager.ImportWAB();
				}
				else if (e.Item == barButtonItemImportTxt)
				{
					StaticLists.ListManager.ImportFromTextFile();
				}
				else if (e.Item == barButtonItemImportAnyFile)
				{
					StaticLists.ListManager.ImportFromAnyFile();
				}
				// Any import may add contacts to the selected list, so the grid is rebuilt and
				// that list refocused.
				List list = StaticLists.ListManager.SelectedList;

				if (list != null)
				{
					UpdateLists(lists);
					SelectList(list);
				}
			}
			catch (Exception exc)
			{
				Common.ExMgr.Error(exc);
			}
		}

		/// <summary>
		/// Exports leave the lists unchanged, so the grid is not refreshed and no exception
		/// handling is done here.
		/// </summary>
		private void barButtonExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item == barButtonItemExportDB)
			{
				StaticLists.ListManager.ExportDB();
			}
			else if (e.Item == barButtonItemExportExcel)
			{
				StaticLists.ListManager.ExportExcel();
			}
			else if (e.Item == barButtonItemExportTxt)
			{
				StaticLists.ListManager.ExportToTextFile();
			}
		}

		private void barButtonTools_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Stays null for Move, which refreshes on its own, and when an operation returns null;
			// otherwise the whole view is rebound and the resulting list focused.
			List list = null;
			if (e.Item == barButtonItemToolsMove)
			{
				MoveList();
			}
			else if (e.Item == barButtonItemExtractDuplicates)
			{
				list = StaticLists.ListManager.ExtractDublicates();
			}
			else if (e.Item == barButtonItemExtractSurplus)
			{
				list = StaticLists.ListManager.ExtractSurplus();
			}
			else if (e.Item == barButtonItemExtractDomains)
			{
				list = StaticLists.ListManager.ExtractFromDomain();
			}
			else if (e.Item == barButtonItemExtractNames)
			{
				list = StaticLists.ListManager.ExtractNames();
			}
			else if (e.Item == barButtonItemExtractSubscribed)
			{
				list = StaticLists.ListManager.ExtractSubscribedEmails();
			}
			else if (e.Item == barButtonItemExtractUnsubscribed)
			{
				list = StaticLists.ListManager.ExtractUnsubscribedEmails();
			}
			else if (e.Item == barButtonItemExtractGood)
			{
				list = StaticLists.ListManager.ExtractGoodEmails();
			}
			else if (e.Item == barButtonItemExtractBad)
			{
				list = StaticLists.ListManager.ExtractBadEmails();
			}
			else if (e.Item == barButtonItemExtractNumber)
			{
				list = StaticLists.ListManager.ExtractExactNumber();
			}
			else if (e.Item == barButtonItemExtractSpecificStatus)
			{
				list = StaticLists.ListManager.ExtractSpecificStatus();
			}
			else if (e.Item == barButtonItemIntersection)
			{
				list = StaticLists.ListManager.Intersection();
			}
			else if (e.Item == barButtonItemMerge)
			{
				list = StaticLists.ListManager.MergeLists();
			}
			else if (e.Item == barButtonItemSubstract)
			{
				list = StaticLists.ListManager.SubstractList();
			}
			else if (e.Item == barButtonItemSplitList)
			{
				list = StaticLists.ListManager.SplitList();
			}
			if (list != null)
			{
				Bind(StaticLists.Lists);
				SelectList(list);
			}
		}
	}
}
