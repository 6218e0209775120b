/*
 * Shows the recipients of one contact list in an EmailListBox grid, with a DevExpress toolbar
 * above it. Bind loads the list's table, filtered by an optional conditions string, into the grid;
 * it also rebuilds the sort popup from the visible columns and sets the toolbar state. Unbind
 * clears the grid. Every toolbar item goes to one click handler, which reads the selected grid
 * rows back as Recipient objects and runs the chosen action. After most actions it rebinds to the
 * list manager's selected list and tells the owning ContactListsBox to update its counts or lists.
 */
using System;
using System.Windows.Forms;
using Common;
using System.ComponentModel;
using DevExpress.XtraBars;
using System.Data;

namespace ContactLists
{
    public class ContactListBox : UserControl
    {
        /// <summary>
        /// Public so the hosting code can reach the grid directly; it is loaded by Bind and
        /// Sort_ItemClick and reloaded after each edit.
        /// </summary>
        public EmailListBox emailListBox;
        private BarManager barManager;
        private Bar barMain;
        private BarButtonItem barButtonItemAddEmail;
        private BarButtonItem barButtonItemEditEmail;
        private BarButtonItem barButtonItemMoveEmail;
        private BarButtonItem barButtonItemRemoveEmail;
        private BarButtonItem barButtonItemRefreshList;
        private BarButtonItem barButtonItemSort;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PopupMenu popupMenuSorting;
        public BarButtonItem barButtonItemSearch;
        private BarButtonItem barButtonItemViewColumns;
        private BarButtonItem barButtonItemSubscribe;
        private BarButtonItem barButtonItemUnsubscribe;
        public BarCheckItem barCheckItemViewLog;
        private IContainer components;
        /// <summary>
        /// The list currently shown. When it is null, UpdateToolBar disables the add, refresh,
        /// columns and sort buttons.
        /// </summary>
        public List list;
        private DataRow row;

        /// <summary>
        /// InitializeComponent turns the log on, so hiding it has to come after that call. The
        /// hidden log matches the view-log check item, whose Checked state is not set in the
        /// designer code.
        /// </summary>
        public ContactListBox()
        {
            InitializeComponent();
            emailListBox.LogVisible = false;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Every toolbar item, including the log check item, is wired to barButtons_ItemClick, so
        /// adding a button means adding a branch there. Item Ids run 0 to 7 and 9 to 11, below
        /// MaxItemId 12.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactListBox));
            this.emailListBox = new Common.EmailListBox();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barMain = new DevExpress.XtraBars.Bar();
            this.barButtonItemAddEmail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEditEmail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemMoveEmail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRemoveEmail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRefreshList = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSort = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuSorting = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemSearch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemViewColumns = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemViewLog = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemSubscribe = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUnsubscribe = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSorting)).BeginInit();
            this.SuspendLayout();
            // 
            // emailListBox
            // 
            resources.ApplyResources(this.emailListBox, "emailListBox");
            this.emailListBox.LogVisible = true;
            this.emailListBox.Name = "emailListBox";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMain});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemAddEmail,
            this.barButtonItemEditEmail,
            this.barButtonItemMoveEmail,
            this.barButtonItemRemoveEmail,
            this.barButtonItemRefreshList,
            this.barButtonItemSort,
            this.barButtonItemSearch,
            this.barButtonItemViewColumns,
            this.barButtonItemSubscribe,
            this.barButtonItemUnsubscribe,
            this.barCheckItemViewLog});
            this.barManager.MainMenu = this.barMain;
            this.barManager.MaxItemId = 12;
            // 
            // barMain
            // 
            this.barMain.BarItemHorzIndent = 2;
            this.barMain.BarName = "Main menu";
            this.barMain.DockCol = 0;
            this.barMain.DockRow = 0;
            this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAddEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEditEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemMoveEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemoveEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefreshList, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSort),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemViewColumns),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemViewLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSubscribe, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUnsubscribe)});
            this.barMain.OptionsBar.AllowQuickCustomization = false;
            this.barMain.OptionsBar.DisableCustomization = true;
            this.barMain.OptionsBar.DrawDragBorder = false;
            this.barMain.OptionsBar.RotateWhenVertical = false;
            this.barMain.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMain, "barMain");
            // 
            // barButtonItemAddEmail
            // 
            resources.ApplyResources(this.barButtonItemAddEmail, "barButtonItemAddEmail");
            this.barButtonItemAddEmail.Glyph = global::ContactLists.Properties.Resources.Contact;
            this.barButtonItemAddEmail.Id = 0;
            this.barButtonItemAddEmail.Name = "barButtonItemAddEmail";
            this.barButtonItemAddEmail.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemAddEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemEditEmail
            // 
            resources.ApplyResources(this.barButtonItemEditEmail, "barButtonItemEditEmail");
            this.barButtonItemEditEmail.Glyph = global::ContactLists.Properties.Resources.ContactEdit;
            this.barButtonItemEditEmail.Id = 1;
            this.barButtonItemEditEmail.Name = "barButtonItemEditEmail";
            this.barButtonItemEditEmail.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemEditEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemMoveEmail
            // 
            resources.ApplyResources(this.barButtonItemMoveEmail, "barButtonItemMoveEmail");
            this.barButtonItemMoveEmail.Glyph = global::ContactLists.Properties.Resources.move;
            this.barButtonItemMoveEmail.Id = 2;
            this.barButtonItemMoveEmail.Name = "barButtonItemMoveEmail";
            this.barButtonItemMoveEmail.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemMoveEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemRemoveEmail
            // 
            resources.ApplyResources(this.barButtonItemRemoveEmail, "barButtonItemRemoveEmail");
            this.barButtonItemRemoveEmail.Glyph = global::ContactLists.Properties.Resources.Delete_small;
            this.barButtonItemRemoveEmail.Id = 3;
            this.barButtonItemRemoveEmail.ImageIndex = 2;
            this.barButtonItemRemoveEmail.Name = "barButtonItemRemoveEmail";
            this.barButtonItemRemoveEmail.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRemoveEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemRefreshList
            // 
            resources.ApplyResources(this.barButtonItemRefreshList, "barButtonItemRefreshList");
            this.barButtonItemRefreshList.Glyph = global::ContactLists.Properties.Resources.refresh;
            this.barButtonItemRefreshList.Id = 4;
            this.barButtonItemRefreshList.Name = "barButtonItemRefreshList";
            this.barButtonItemRefreshList.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRefreshList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemSort
            // 
            this.barButtonItemSort.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonItemSort, "barButtonItemSort");
            this.barButtonItemSort.DropDownControl = this.popupMenuSorting;
            this.barButtonItemSort.Glyph = global::ContactLists.Properties.Resources.sort;
            this.barButtonItemSort.Id = 5;
            this.barButtonItemSort.Name = "barButtonItemSort";
            this.barButtonItemSort.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemSort.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // popupMenuSorting
            // 
            this.popupMenuSorting.Manager = this.barManager;
            this.popupMenuSorting.Name = "popupMenuSorting";
            this.popupMenuSorting.Popup += new System.EventHandler(this.popupMenuSorting_Popup);
            // 
            // barButtonItemSearch
            // 
            resources.ApplyResources(this.barButtonItemSearch, "barButtonItemSearch");
            this.barButtonItemSearch.Glyph = global::ContactLists.Properties.Resources.Search;
            this.barButtonItemSearch.Id = 6;
            this.barButtonItemSearch.Name = "barButtonItemSearch";
            this.barButtonItemSearch.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemViewColumns
            // 
            resources.ApplyResources(this.barButtonItemViewColumns, "barButtonItemViewColumns");
            this.barButtonItemViewColumns.Glyph = global::ContactLists.Properties.Resources.Table_small;
            this.barButtonItemViewColumns.Id = 7;
            this.barButtonItemViewColumns.Name = "barButtonItemViewColumns";
            this.barButtonItemViewColumns.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemViewColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barCheckItemViewLog
            // 
            resources.ApplyResources(this.barCheckItemViewLog, "barCheckItemViewLog");
            this.barCheckItemViewLog.Glyph = global::ContactLists.Properties.Resources.log;
            this.barCheckItemViewLog.Id = 11;
            this.barCheckItemViewLog.Name = "barCheckItemViewLog";
            this.barCheckItemViewLog.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barCheckItemViewLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemSubscribe
            // 
            resources.ApplyResources(this.barButtonItemSubscribe, "barButtonItemSubscribe");
            this.barButtonItemSubscribe.Glyph = global::ContactLists.Properties.Resources.Subscribe;
            this.barButtonItemSubscribe.Id = 9;
            this.barButtonItemSubscribe.Name = "barButtonItemSubscribe";
            this.barButtonItemSubscribe.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemSubscribe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barButtonItemUnsubscribe
            // 
            resources.ApplyResources(this.barButtonItemUnsubscribe, "barButtonItemUnsubscribe");
            this.barButtonItemUnsubscribe.Glyph = global::ContactLists.Properties.Resources.Unsubscribe;
            this.barButtonItemUnsubscribe.Id = 10;
            this.barButtonItemUnsubscribe.Name = "barButtonItemUnsubscribe";
            this.barButtonItemUnsubscribe.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemUnsubscribe.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtons_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // ContactListBox
            // 
            this.Controls.Add(this.emailListBox);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            resources.ApplyResources(this, "$this");
            this.Name = "ContactListBox";
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSorting)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Conditions is passed to List.GetTable on every rebind. When it is non-null, MoveEmail
        /// skips reloading the lists after a move.
        /// </summary>
        ContactListsBox contactListsBox;
        string conditions;
        bool search;

        /// <summary>
        /// A null list returns at once and leaves the previous binding and toolbar state in place.
        /// The sort popup is rebuilt on each call, so its items follow the current column
        /// visibility.
        /// </summary>
        public void Bind(List list, ContactListsBox contactListsBox, string conditions)
        {
            if (list == null)
                return;
            this.list = list;
            this.contactListsBox = contactListsBox;
            this.conditions = conditions;
            this.search = search;
            this.emailListBox.Bind(list.GetTable(this.conditions), List.TableViewInfo, List.FieldMappings);
            LoadSortItems();
            UpdateToolBar();
         }
        /// <summary>
        /// The popup always starts with "None", followed by one check item per visible column, in
        /// TableViewInfo order. For example, with columns Email, Name (hidden) and City, it shows
        /// None, Email, City.
        /// </summary>
        public void LoadSortItems()
        {
            popupMenuSorting.ItemLinks.Clear();
            AddSortingSubItem("None");
            for (int i = 0; i < List.TableViewInfo.Count; i++)
                if (List.TableViewInfo[i].Visible)
                    AddSortingSubItem(List.TableViewInfo[i].Caption);
        }
        private void AddSortingSubItem(string caption)
        {
            BarCheckItem newItem = new BarCheckItem();
            newItem.Caption = caption;
            newItem.ItemClick += new ItemClickEventHandler(Sort_ItemClick);
            popupMenuSorting.ItemLinks.Add(newItem);
        }

        /// <summary>
        /// The clicked caption is looked up across all TableViewInfo entries, and the first match
        /// sets orderBy to that column's Name. "None", or any caption with no match, clears
        /// orderBy. needRefresh is set before GetTable so that the new order is applied when the
        /// grid is rebound.
        /// </summary>
        private void Sort_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                bool found = false;
                for (int i = 0; i < List.TableViewInfo.Count; i++)
                {
                    if (List.TableViewInfo[i].Caption == e.Item.Caption)
                    {
                        list.orderBy = List.TableViewInfo[i].Name;
                        list.needRefresh = true;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    list.orderBy = "";
                    list.needRefresh = true;
                }
                emailListBox.Bind(list.GetTable(conditions), List.TableViewInfo, List.FieldMappings);
            }
            catch (Exception ex)
            {
                ExMgr.Alert(ex);
            }
        }
        /// <summary>
        /// The given list is stored even when it is null, and the toolbar then disables its
        /// list-dependent buttons.
        /// </summary>
        public void Unbind(List list)
        {
            this.list = list;
            this.emailListBox.Unbind();
            UpdateToolBar();
        }
        /// <summary>
        /// The Blocked check runs only after the dialog returns OK. While a mailing process uses
        /// the list, the entered recipient is discarded and a message is shown. The count in the
        /// owning box is updated before the grid reloads.
        /// </summary>
        public void AddEmail()
        {
            try
            {
                RecipientDlg dlg = new RecipientDlg();
                if (dlg.New() == DialogResult.Cancel)
                    return;
                if (this.list.Blocked)
                {
                    MessageBox.Show(ContactLists.Properties.messages.Can_t_perform_any_kind_of_actions_on_list_because_it_is_used_by_mailing_process);
                    return;
                }
                this.list.Add(dlg.recipient);
                contactListsBox.UpdateCount();
                this.emailListBox.LoadData();
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }
        public void EditEmail(Recipient recipient)
        {
            try
            {
                RecipientDlg dlg = new RecipientDlg();
                if (dlg.Edit(recipient) == DialogResult.Cancel)
                    return;
                this.list.Update(recipient);
                this.emailListBox.LoadData();
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }

        }
        /// <summary>
        /// The local list is the list manager's selected list, not the field. After an OK with no
        /// conditions, the owning box reloads all lists and the same list is selected again so the
        /// view keeps its place.
        /// </summary>
        public void MoveEmail(Recipient[] recipients)
        {
            try
            {
                MoveRecipientsDlg dlg = new MoveRecipientsDlg();
                List list = StaticLists.ListManager.SelectedList;
                DialogResult res = dlg.Open(recipients, list);
                if (res == DialogResult.OK && conditions == null)
                {
                    contactListsBox.UpdateLists(ListsManager.Lists);
                    StaticLists.ListManager.SelectedList = list;
                    contactListsBox.SelectList(StaticLists.ListManager.SelectedList);
                }
            }
            catch (Exception ex)
            {
                ExMgr.Error(ex);
            }
        }
        /// <summary>
        /// The scope is the selected list's name in the list manager. Each recipient's email gets
        /// its own SubscriptionManager call on Lists.cn, and an empty array makes no calls.
        /// </summary>
        public void ProcessSubscribe(Recipient[] recipients, SubscriptionAction action)
        {
            SubscriptionData sd = new SubscriptionData();
            sd.ScopeType = SubscriptionScope.List;
            sd.Scope = StaticLists.ListManager.SelectedListName;
            sd.Action = action;
            for (int i = 0; i < recipients.Length; i++)
                SubscriptionManager.Subscribe(Lists.cn, sd, recipients[i].Email);
        }
        /// <summary>
        /// params lets one recipient or an array be passed. The grid is reloaded once, after all
        /// the removals.
        /// </summary>
        public void DeleteForever(params Recipient[] recipient)
        {
            for (int i = 0; i < recipient.Length; i++)
                this.list.Remove(recipient[i]);
            this.emailListBox.LoadData();
        }
        public void SortEmails(bool sorted)
        {
            this.list.Sorted = sorted;
        }
        #region methods
        /// <summary>
        /// Rebinds to the list manager's selected list, which can differ from the list field, and
        /// keeps the current owner and conditions.
        /// </summary>
        private void RefreshView()
        {
            Bind(StaticLists.ListManager.SelectedList, contactListsBox, conditions);
        }

        #endregion
        /// <summary>
        /// Returns null when nothing is selected. The array has one slot per selected row, and a
        /// row with no ID field leaves its slot null.
        /// </summary>
        private Recipient[] GetSelectedRecipients()
        {
            System.Collections.ArrayList selectedItems = this.emailListBox.GetSelectedItems();
            if (selectedItems == null || selectedItems.Count == 0)
                return null;
            Recipient[] recipients = new Recipient[selectedItems.Count];
            for (int i = 0; i < selectedItems.Count; i++)
            {
                MemFields fields = (MemFields)selectedItems[i];
                if (fields == null || fields["ID"] == null) continue;
                int id = Convert.ToInt32(fields["ID"].Value);
                recipients[i] = List.GetRecipientByID(id);
            }
            return recipients;
        }

        public void UpdateToolBar()
        {
            if (this.list == null)
            {
                this.barButtonItemAddEmail.Enabled = false;
                this.barButtonItemRefreshList.Enabled= false;
                this.barButtonItemViewColumns.Enabled = false;
                this.barButtonItemSort.Enabled = false;
            }
            else
            {
                this.barButtonItemAddEmail.Enabled = true;
                this.barButtonItemRefreshList.Enabled = true;
                this.barButtonItemViewColumns.Enabled = true;
                this.barButtonItemSort.Enabled = true;
            }
        }
        /// <summary>
        /// One handler serves every toolbar item and tells them apart by comparing e.Item against
        /// the fields. After any branch that does not return early, the toolbar state is
        /// recomputed.
        /// </summary>
        private void barButtons_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Every button but the log toggle does nothing when no list is selected in the list
                // manager.
                if (StaticLists.ListManager.SelectedList == null && e.Item != barCheckItemViewLog)
                    return;

                if (e.Item == this.barButtonItemAddEmail)
                {
                    this.AddEmail();
                    this.RefreshView();
                }
                else if (e.Item == this.barButtonItemEditEmail || e.Item == this.barButtonItemMoveEmail ||
                    e.Item == barButtonItemRemoveEmail)
                {
                    Recipient[] recipients = GetSelectedRecipients();
                    if (recipients == null) return;
                    if (e.Item == this.barButtonItemEditEmail)
                    {
                        // Only the first selected recipient is edited, even when several rows are
                        // selected.
                        this.EditEmail(recipients[0]); 
                    }
                    else if (e.Item == barButtonItemMoveEmail)
                        MoveEmail(recipients);
                    else if (e.Item == barButtonItemRemoveEmail)
                    {
                        // In the list named "Recycle", removal is permanent and skips the
                        // confirmation. In any other list, recipients are moved to the recycle
                        // list only after the user confirms.
                        if (StaticLists.ListManager.SelectedListName == "Recycle")
                            DeleteForever(recipients);
                        else
                        {
                            if (Dialogs.Confirm(ContactLists.Properties.messages.Are_you_sure_you_want_to_delete_selected_emails_) == DialogResult.Cancel)
                                return;

                            for (int i = 0; i < recipients.Length; i++)
                                StaticLists.ListManager.SelectedList.RemoveToRecycle(recipients[i]);
                            this.emailListBox.LoadData();
                        }
                        contactListsBox.UpdateCount();
                    }
                    this.RefreshView();
                }
                else if (e.Item == this.barButtonItemSubscribe ||
                         e.Item == this.barButtonItemUnsubscribe)
                {
                    Recipient[] recipients = GetSelectedRecipients();
                    if (recipients == null) return;

                    // The clicked item decides the action: the subscribe button subscribes, and
                    // the unsubscribe button unsubscribes.
                    ProcessSubscribe(recipients, e.Item == barButtonItemSubscribe
                        ? SubscriptionAction.Subscribe : SubscriptionAction.Unsubscribe);
                    this.emailListBox.LoadData();
                    this.RefreshView();
                }
                else if (e.Item == this.barButtonItemRefreshList)
                    this.RefreshView();
                else if (e.Item == barButtonItemSort )
                    ((BarButtonItemLink)e.Link).ShowPopup();
                else if (e.Item == barButtonItemViewColumns )
                {
                    StaticLists.ListManager.ShowColumnsEditor();
                    this.RefreshView();
                }
                else if (e.Item == barCheckItemViewLog)
                {
                    if (barCheckItemViewLog.Checked)
                        emailListBox.LogVisible = true;
                    else
                        emailListBox.LogVisible = false;
                }
                else if (e.Item == this.barButtonItemSearch)
                {
                    // The list's table is cleared both before the search dialog opens and after it
                    // closes, so the RefreshView that follows starts with no table held.
                    this.list.table = null;
                    SearchEmailDlg dlg = new SearchEmailDlg();
                    dlg.contactListsBox = contactListsBox;
                    dlg.Open();
                    this.list.table = null;
                    RefreshView();
                }

                UpdateToolBar(); 
            }
            catch (Exception ex)
            {
               ExMgr.Alert(ex);
            }
        }

        /// <summary>
        /// Only visible columns are matched. If orderBy names a hidden or unknown column, or is
        /// empty, "None" is checked. Every other item is unchecked, so at most one caption shows as
        /// checked.
        /// </summary>
        private void popupMenuSorting_Popup(object sender, EventArgs e)
        {
            string currentSortView = "None";
            for (int i = 0; i < List.TableViewInfo.Count; i++)
                if (List.TableViewInfo[i].Name == list.orderBy && List.TableViewInfo[i].Visible == true)
                {
                    currentSortView = List.TableViewInfo[i].Caption;
                    break;
                }
            foreach (BarItemLink ctr in popupMenuSorting.ItemLinks)
            {
                if (ctr.Item.Caption == currentSortView)
                    ((BarCheckItem)ctr.Item).Checked = true;
                else
                    ((BarCheckItem)ctr.Item).Checked = false;
            }
        }
    }
}
