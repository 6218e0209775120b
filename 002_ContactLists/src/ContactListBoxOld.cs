/*
 * A WinForms user control that shows the recipients of one contact list in an EmailListBox, with a
 * toolbar for adding, editing, moving, removing, subscribing, sorting, searching and showing the
 * log. Bind must receive a non-null list before the list actions work: it loads that list's table,
 * filtered by conditions, into the grid, rebuilds the sort menu and enables the list-dependent
 * buttons. Toolbar clicks go through toolBar_ButtonClick, which gathers the selected recipients,
 * calls the matching action method and usually rebinds through RefreshView against the list
 * manager's current selection. Sorting stores a column name in list.orderBy and rebinds the grid
 * from a new table.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;


using Common;

namespace ContactLists
{
	public class ContactListBoxOld : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		public Common.EmailListBox emailListBox;
		public System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton ToolBarButtonRefreshList;
		private System.Windows.Forms.ToolBarButton ToolBarButtonAddEmail;
		private System.Windows.Forms.ToolBarButton ToolBarButtonEditEmail;
		private System.Windows.Forms.ToolBarButton ToolBarButtonRemoveEmail;
		private System.Windows.Forms.ToolBarButton ToolBarButtonMoveEmail;
		private System.Windows.Forms.ToolBarButton ToolBarButtonViewColumns;
		public System.Windows.Forms.ToolBarButton ToolBarButtonViewLog;
		private System.Windows.Forms.ToolBarButton toolBarButtonSeparator;
		public System.Windows.Forms.ToolBarButton toolBarButtonSearch;
		private System.Windows.Forms.ToolBarButton toolBarButtonSort;
		private System.Windows.Forms.ContextMenu contextMenuSorting;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButtonSubscribe;
		private System.Windows.Forms.ToolBarButton toolBarButtonUnsubscribe;
		private System.Windows.Forms.ToolBarButton toolBarButton2;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Bound list; it stays null until Bind or Unbind sets it, and UpdateToolBar disables
		/// buttons while it is null.
		/// </summary>
		public List list;
		DataRow row;

		/// <summary>
		/// Owning lists panel, told to update counts and reselect after changes.
		/// </summary>
		ContactListsBoxOld contactListsBox;
		/// <summary>
		/// Filter passed to GetTable; MoveEmail refreshes the owning panel only when this is null.
		/// </summary>
		string conditions;
		bool search;



		public ContactListBoxOld()
		{
			InitializeComponent();
			// The designer turns the log on, so it is hidden here after InitializeComponent has
			// run.
			emailListBox.LogVisible = false;
		}

		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactListBoxOld));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.ToolBarButtonAddEmail = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonEditEmail = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonMoveEmail = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonRemoveEmail = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonRefreshList = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSort = new System.Windows.Forms.ToolBarButton();
			this.contextMenuSorting = new System.Windows.Forms.ContextMenu();
			this.toolBarButtonSearch = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSeparator = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonViewColumns = new System.Windows.Forms.ToolBarButton();
			this.ToolBarButtonViewLog = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSubscribe = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonUnsubscribe = new System.Windows.Forms.ToolBarButton();
			this.emailListBox = new Common.EmailListBox();
			this.SuspendLayout();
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
			// 
			// toolBar
			// 
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.ToolBarButtonAddEmail,
																					   this.ToolBarButtonEditEmail,
																					   this.ToolBarButtonMoveEmail,
																					   this.ToolBarButtonRemoveEmail,
																					   this.toolBarButton1,
																					   this.ToolBarButtonRefreshList,
																					   this.toolBarButtonSort,
																					   this.toolBarButtonSearch,
																					   this.toolBarButtonSeparator,
																					   this.ToolBarButtonViewColumns,
																					   this.ToolBarButtonViewLog,
																					   this.toolBarButton2,
																					   this.toolBarButtonSubscribe,
																					   this.toolBarButtonUnsubscribe});
			this.toolBar.Divider = false;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// ToolBarButtonAddEmail
			// 
			resources.ApplyResources(this.ToolBarButtonAddEmail, "ToolBarButtonAddEmail");
			this.ToolBarButtonAddEmail.Name = "ToolBarButtonAddEmail";
			// 
			// ToolBarButtonEditEmail
			// 
			resources.ApplyResources(this.ToolBarButtonEditEmail, "ToolBarButtonEditEmail");
			this.ToolBarButtonEditEmail.Name = "ToolBarButtonEditEmail";
			// 
			// ToolBarButtonMoveEmail
			// 
			resources.ApplyResources(this.ToolBarButtonMoveEmail, "ToolBarButtonMoveEmail");
			this.ToolBarButtonMoveEmail.Name = "ToolBarButtonMoveEmail";
			// 
			// ToolBarButtonRemoveEmail
			// 
			resources.ApplyResources(this.ToolBarButtonRemoveEmail, "ToolBarButtonRemoveEmail");
			this.ToolBarButtonRemoveEmail.Name = "ToolBarButtonRemoveEmail";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// ToolBarButtonRefreshList
			// 
			resources.ApplyResources(this.ToolBarButtonRefreshList, "ToolBarButtonRefreshList");
			this.ToolBarButtonRefreshList.Name = "ToolBarButtonRefreshList";
			// 
			// toolBarButtonSort
			// 
			this.toolBarButtonSort.DropDownMenu = this.contextMenuSorting;
			resources.ApplyResources(this.toolBarButtonSort, "toolBarButtonSort");
			this.toolBarButtonSort.Name = "toolBarButtonSort";
			this.toolBarButtonSort.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.contextMenuSorting.Popup += new System.EventHandler(this.contextMenuSorting_Popup);
			// 
			// toolBarButtonSearch
			// 
			resources.ApplyResources(this.toolBarButtonSearch, "toolBarButtonSearch");
			this.toolBarButtonSearch.Name = "toolBarButtonSearch";
			// 
			// toolBarButtonSeparator
			// 
			this.toolBarButtonSeparator.Name = "toolBarButtonSeparator";
			this.toolBarButtonSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButtonSeparator, "toolBarButtonSeparator");
			// 
			// ToolBarButtonViewColumns
			// 
			resources.ApplyResources(this.ToolBarButtonViewColumns, "ToolBarButtonViewColumns");
			this.ToolBarButtonViewColumns.Name = "ToolBarButtonViewColumns";
			// 
			// ToolBarButtonViewLog
			// 
			resources.ApplyResources(this.ToolBarButtonViewLog, "ToolBarButtonViewLog");
			this.ToolBarButtonViewLog.Name = "ToolBarButtonViewLog";
			this.ToolBarButtonViewLog.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButtonSubscribe
			// 
			resources.ApplyResources(this.toolBarButtonSubscribe, "toolBarButtonSubscribe");
			this.toolBarButtonSubscribe.Name = "toolBarButtonSubscribe";
			// 
			// toolBarButtonUnsubscribe
			// 
			resources.ApplyResources(this.toolBarButtonUnsubscribe, "toolBarButtonUnsubscribe");
			this.toolBarButtonUnsubscribe.Name = "toolBarButtonUnsubscribe";
			// 
			// emailListBox
			// 
			resources.ApplyResources(this.emailListBox, "emailListBox");
			this.emailListBox.LogVisible = true;
			this.emailListBox.Name = "emailListBox";
			// 
			// ContactListBoxOld
			// 
			this.Controls.Add(this.emailListBox);
			this.Controls.Add(this.toolBar);
			resources.ApplyResources(this, "$this");
			this.Name = "ContactListBox";
			this.ResumeLayout(false);

		}
		#endregion


		public void Bind(List list, ContactListsBoxOld contactListsBox, string conditions)
		{
			// A null list returns early and leaves the previous binding and toolbar state in
			// place.
			if(list == null)
			{
				return;
			}

			this.list = list;
			this.contactListsBox = contactListsBox;
			this.conditions = conditions;
			this.search= search;
			
			// The grid takes the filtered table plus the column layout and field mappings shared
			// through List's static members.
			this.emailListBox.Bind(list.GetTable(this.conditions), List.TableViewInfo, List.FieldMappings);
			LoadSortItems();
			UpdateToolBar();
		}

		/// <summary>
		/// Rebuilds the menu as "None" followed by one item per visible column caption, in
		/// TableViewInfo order; every item shares menuItemSorting_Click, which matches on caption
		/// text.
		/// </summary>
		public void LoadSortItems()
		{
			EventHandler menuItemClickFunction = new EventHandler(menuItemSorting_Click);
			contextMenuSorting.MenuItems.Clear();
			MenuItem menuItem = new MenuItem("None", menuItemClickFunction);
			contextMenuSorting.MenuItems.Add(menuItem);

			for(int i=0; i<List.TableViewInfo.Count; i++)
			{
				if(List.TableViewInfo[i].Visible)
				{
					menuItem = new MenuItem(
						List.TableViewInfo[i].Caption, 
						menuItemClickFunction);
					contextMenuSorting.MenuItems.Add(menuItem);
				}
			}
		}

		/// <summary>
		/// Stores whatever list is given, so passing null disables the list buttons, and empties
		/// the grid.
		/// </summary>
		public void Unbind(List list)
		{
			this.list = list;
			emailListBox.Unbind();

			UpdateToolBar();
		}

		

		public void AddEmail()
		{
			try
			{
				RecipientDlg dlg = new RecipientDlg();
				// A cancelled dialog returns before the blocked check, so a blocked list is
				// reported only after the user confirms the dialog.
				if(dlg.New()==DialogResult.Cancel) return;

				if(list.Blocked)
				{
					MessageBox.Show(Properties.messages.Can_t_perform_any_kind_of_actions_on_list_because_it_is_used_by_mailing_process);
					return;
				}

				list.Add(dlg.recipient);

				// The owner's count is updated before the grid reloads.
				contactListsBox.UpdateCount();

				emailListBox.LoadData();
			}
			catch(Exception ex){Common.ExMgr.Error(ex);}
		}

		public void EditEmail(Recipient recipient)
		{
			try
			{
				RecipientDlg dlg = new RecipientDlg();
				if(dlg.Edit(recipient)==DialogResult.Cancel)
				{
					return;
				}

				// On OK, the same recipient object handed to the dialog is saved and the grid is
				// reloaded.
				list.Update(recipient);

				emailListBox.LoadData();
			}
			catch(Exception ex){Common.ExMgr.Error(ex);}
		}

		public void MoveEmail(Recipient[] recipients )
		{
			try
			{
				MoveRecipientsDlg dlg = new MoveRecipientsDlg();
				DialogResult result = dlg.Open(recipients, StaticLists.ListManager.SelectedList);

				// The owning panel is refreshed and reselected only on OK and only when no search
				// conditions are active.
				if(result == DialogResult.OK && conditions==null)
				{
					contactListsBox.Update();
					contactListsBox.SelectList(StaticLists.ListManager.SelectedList);
				}
			}
			catch(Exception ex){Common.ExMgr.Error(ex);}
		}

		public void ProcessSubscribe(Recipient[] recipients, SubscriptionAction action)
		{
			// One SubscriptionData, scoped to the selected list's name, is reused for each
			// recipient's email.
			SubscriptionData subscriptionData = new SubscriptionData();
			subscriptionData.ScopeType = SubscriptionScope.List;
			subscriptionData.Scope = StaticLists.ListManager.SelectedListName;
			subscriptionData.Action = action;

			for(int i=0; i<recipients.Length; i++)
			{
				SubscriptionManager.Subscribe(Lists.cn, subscriptionData, recipients[i].Email);
			}
		}

		/// <summary>
		/// Removes each recipient permanently from the bound list, then reloads the grid once.
		/// </summary>
		public void DeleteForever(params Recipient[] recipient)
		{
			for(int i=0; i<recipient.Length; i++)
			{
				list.Remove(recipient[i]);
			}
			emailListBox.LoadData();
		}

		public void SortEmails(bool sorted)
		{
			list.Sorted = sorted;			
		}

		private void RefreshView()
		{
			// Rebinds to the manager's currently selected list rather than this.list, keeping the
			// same owner and conditions.
			Bind(StaticLists.ListManager.SelectedList, contactListsBox, conditions);
		}

		private Recipient[] GetSelectedRecipients()
		{
			ArrayList selectedItems = emailListBox.GetSelectedItems();

			// No selection yields null, which every caller checks before acting.
			if(selectedItems==null || selectedItems.Count == 0) return null;

			
			Recipient[] recipients = new Recipient[selectedItems.Count];

			int id;
			
			for(int i=0; i<selectedItems.Count; i++)
			{
				MemFields fields = (MemFields)selectedItems[i];

				// Rows without an ID leave a null at their index; for three selected rows with the
				// second lacking an ID, the result is [r1, null, r3].
				if(fields != null && fields["ID"] != null)
				{
					id = Convert.ToInt32(fields["ID"].Value);
					recipients[i] = List.GetRecipientByID(id);
				}
			}
		
			return recipients;
		}		
		
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				// With no list selected, every button but the log toggle does nothing, search
				// included.
				if(StaticLists.ListManager.SelectedList==null && e.Button!=ToolBarButtonViewLog) return;

				if(e.Button==ToolBarButtonAddEmail)
				{
					AddEmail();
					RefreshView();
				}
				else if(e.Button==ToolBarButtonEditEmail || 
					e.Button==ToolBarButtonMoveEmail || 
					e.Button==ToolBarButtonRemoveEmail)
				{
					Recipient[] recipients = GetSelectedRecipients();
					if(recipients==null) return;
				
					if(e.Button == ToolBarButtonEditEmail)
					{
						// Only the first selected recipient is edited.
						EditEmail(recipients[0]);
					}
					else if(e.Button == ToolBarButtonMoveEmail)
					{
						MoveEmail(recipients);
					}
					else if(e.Button == ToolBarButtonRemoveEmail)
					{
						// In the list named "Recycle", removal is permanent and asks for no
						// confirmation; in any other list the user confirms and the recipients are
						// moved to the recycle list.
						if(StaticLists.ListManager.SelectedListName== "Recycle")
						{
							DeleteForever(recipients);
						}
						else
						{
							if(Dialogs.Confirm(Properties.messages.Are_you_sure_you_want_to_delete_selected_emails_)==DialogResult.Cancel) return;
							
							for(int i=0; i<recipients.Length; i++)
							{
								StaticLists.ListManager.SelectedList.RemoveToRecycle(recipients[i]);
							}

							emailListBox.LoadData();
						}

						// The count is updated after either removal path.
						contactListsBox.UpdateCount();
					}

					RefreshView();
				}
				else if(e.Button==toolBarButtonSubscribe)
				{
					Recipient[] recipients = GetSelectedRecipients();
					if(recipients==null) return;
					ProcessSubscribe(recipients, SubscriptionAction.Subscribe);

					emailListBox.LoadData();
					RefreshView();
				}
				else if(e.Button==toolBarButtonUnsubscribe)
				{
					Recipient[] recipients = GetSelectedRecipients();
					if(recipients==null) return;
					ProcessSubscribe(recipients, SubscriptionAction.Unsubscribe);

					emailListBox.LoadData();
					RefreshView(); 
				}
					
					//Refresh current selected list
				else if(e.Button==ToolBarButtonRefreshList)
				{
					RefreshView();
				}
				else if(e.Button == toolBarButtonSort)
				{
						
					// Opens the menu just under the button: a button at (120, 2) with height 22
					// shows it at (120, 24).
					contextMenuSorting.Show(
						this.toolBar, 
						new Point(toolBarButtonSort.Rectangle.Location.X, 
						toolBarButtonSort.Rectangle.Location.Y+toolBarButtonSort.Rectangle.Height));
				}
				else if(e.Button==ToolBarButtonViewColumns)
				{
					StaticLists.ListManager.ShowColumnsEditor();
					RefreshView(); 
				}
				else if(e.Button == ToolBarButtonViewLog)
				{
					
					// The log's visibility follows the toggle button's pushed state.
					if(ToolBarButtonViewLog.Pushed)
					{
						emailListBox.LogVisible = true;
					}
					else
					{
						emailListBox.LogVisible = false;
					}
				}
				
				else if(e.Button == toolBarButtonSearch)
				{
					// The list's table is cleared both before the dialog opens and after it
					// closes, and the view is then rebound.
					list.table = null;

					SearchEmailDlg dlg = new SearchEmailDlg();
					dlg.Open();
					list.table = null;
					RefreshView();
					
				}

				// Runs after every handled button; the early returns above skip it.
				UpdateToolBar();
			}
			catch(Exception ex){Common.ExMgr.Alert(ex);}
		}

		/// <summary>
		/// Only these four buttons depend on whether a list is bound; the others keep their state.
		/// </summary>
		public void UpdateToolBar()
		{
				
			if(list==null)
			{
				ToolBarButtonAddEmail.Enabled = false;
				ToolBarButtonRefreshList.Enabled = false;
				ToolBarButtonViewColumns.Enabled = false;
				toolBarButtonSort.Enabled = false;
			}
			else
			{
				ToolBarButtonAddEmail.Enabled = true;
				ToolBarButtonRefreshList.Enabled = true;
				ToolBarButtonViewColumns.Enabled = true;
				toolBarButtonSort.Enabled = true;
			}
		}

		private void contextMenuSorting_Popup(object sender, EventArgs e)
		{
			// "None" stays checked when orderBy matches no visible column, for example when it is
			// empty or names a hidden column.
			string selectedText = "None";

			for(int i=0; i<List.TableViewInfo.Count; i++)
			{
				if(List.TableViewInfo[i].Name == list.orderBy && List.TableViewInfo[i].Visible)
				{
					selectedText = List.TableViewInfo[i].Caption;
					break;
				}
			}

			foreach(MenuItem menuItem in contextMenuSorting.MenuItems)
			{
				// Exactly the items whose text equals the chosen caption are checked and all
				// others are cleared.
				menuItem.Checked = menuItem.Text == selectedText;
			}
		}
		
		private void menuItemSorting_Click(object sender, EventArgs e)
		{
			try
			{
				bool found = false;

				for(int i=0; i<List.TableViewInfo.Count; i++)
				{
					// The first caption match wins, so duplicate captions sort by the earlier
					// column.
					if(List.TableViewInfo[i].Caption == ((MenuItem)sender).Text)
					{
						list.orderBy = List.TableViewInfo[i].Name;
						list.needRefresh = true;
						found = true;
						break;
					}
				}

				// "None" and any caption with no match clear the ordering.
				if(!found)
				{
					list.orderBy = "";
					list.needRefresh = true;
				}

				// Rebinding builds a new table from the changed orderBy and needRefresh.
				emailListBox.Bind(list.GetTable(conditions), List.TableViewInfo, List.FieldMappings);
			}
			catch(Exception ex){Common.ExMgr.Alert(ex);}
		}



	}
}
