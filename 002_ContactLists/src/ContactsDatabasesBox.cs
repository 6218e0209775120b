/*
 * Shows the registered databases in a details list (name, folder, size in MB) with a toolbar whose
 * buttons all share barButton_ItemClick. Open fills the rows from a ContactsDatabases. The
 * selected row index is then used directly as an index into that list, so the rows and the list
 * entries must stay in the same order. Selecting a database reopens the shared StaticLists.Lists
 * on it. Compact, fix, backup and restore close that shared list first when the target is current,
 * and reopen it afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Common;
using DevExpress.XtraBars;

namespace ContactLists
{
	public class ContactsDatabasesBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		public System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderPath;
		private System.Windows.Forms.ColumnHeader columnHeaderSize;
		private BarManager barManager;
		private Bar barMain;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem barButtonItemNew;
		private BarButtonItem barButtonItemOpenDatabase;
		private BarButtonItem barButtonItemRemove;
		private BarButtonItem barButtonItemSelect;
		private BarButtonItem barButtonItemCompact;
		private BarButtonItem barButtonItemFix;
		private BarButtonItem barButtonItemBackup;
		private BarButtonItem barButtonItemRestore;
		private BarButtonItem barButtonItemOpenFolder;
		private System.ComponentModel.IContainer components;

		public ContactsDatabases ContactsDatabases;
		/// <summary>
		/// Set from the selected row by barButton_ItemClick; Remove uses it and does not set it.
		/// </summary>
		private int index = -1;

		public event ToolBarButtonClickEventHandler ToolBarButtonClick;

		public ContactsDatabasesBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsDatabasesBox));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPath = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
			this.barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.barMain = new DevExpress.XtraBars.Bar();
			this.barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemOpenDatabase = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemSelect = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemCompact = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemFix = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemBackup = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemRestore = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItemOpenFolder = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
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
			// 
			// listView
			// 
			this.listView.AutoArrange = false;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeaderName,
																					   this.columnHeaderPath,
																					   this.columnHeaderSize});
			resources.ApplyResources(this.listView, "listView");
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listView.StateImageList = this.imageList;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderPath
			// 
			resources.ApplyResources(this.columnHeaderPath, "columnHeaderPath");
			// 
			// columnHeaderSize
			// 
			resources.ApplyResources(this.columnHeaderSize, "columnHeaderSize");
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
																				 this.barButtonItemNew,
																				 this.barButtonItemOpenDatabase,
																				 this.barButtonItemRemove,
																				 this.barButtonItemSelect,
																				 this.barButtonItemCompact,
																				 this.barButtonItemFix,
																				 this.barButtonItemBackup,
																				 this.barButtonItemRestore,
																				 this.barButtonItemOpenFolder});
			this.barManager.MainMenu = this.barMain;
			this.barManager.MaxItemId = 18;
			// 
			// barMain
			// 
			this.barMain.BarItemHorzIndent = 2;
			this.barMain.BarName = "Main menu";
			this.barMain.DockCol = 0;
			this.barMain.DockRow = 0;
			this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNew),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpenDatabase),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRemove),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSelect),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCompact, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFix),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBackup, true),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRestore),
																								 new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOpenFolder, true)});
			this.barMain.OptionsBar.AllowQuickCustomization = false;
			this.barMain.OptionsBar.DrawDragBorder = false;
			this.barMain.OptionsBar.MultiLine = true;
			this.barMain.OptionsBar.RotateWhenVertical = false;
			this.barMain.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.barMain, "barMain");
			// 
			// barButtonItemNew
			// 
			resources.ApplyResources(this.barButtonItemNew, "barButtonItemNew");
			this.barButtonItemNew.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemNew.Id = 9;
			this.barButtonItemNew.Name = "barButtonItemNew";
			this.barButtonItemNew.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemOpenDatabase
			// 
			resources.ApplyResources(this.barButtonItemOpenDatabase, "barButtonItemOpenDatabase");
			this.barButtonItemOpenDatabase.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Load));
			this.barButtonItemOpenDatabase.Id = 10;
			this.barButtonItemOpenDatabase.Name = "barButtonItemOpenDatabase";
			this.barButtonItemOpenDatabase.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemOpenDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemRemove
			// 
			resources.ApplyResources(this.barButtonItemRemove, "barButtonItemRemove");
			this.barButtonItemRemove.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Delete_small));
			this.barButtonItemRemove.Id = 11;
			this.barButtonItemRemove.Name = "barButtonItemRemove";
			this.barButtonItemRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemSelect
			// 
			resources.ApplyResources(this.barButtonItemSelect, "barButtonItemSelect");
			this.barButtonItemSelect.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemSelect.Id = 12;
			this.barButtonItemSelect.Name = "barButtonItemSelect";
			this.barButtonItemSelect.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemSelect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemCompact
			// 
			resources.ApplyResources(this.barButtonItemCompact, "barButtonItemCompact");
			this.barButtonItemCompact.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemCompact.Id = 13;
			this.barButtonItemCompact.Name = "barButtonItemCompact";
			this.barButtonItemCompact.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemCompact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemFix
			// 
			resources.ApplyResources(this.barButtonItemFix, "barButtonItemFix");
			this.barButtonItemFix.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemFix.Id = 14;
			this.barButtonItemFix.Name = "barButtonItemFix";
			this.barButtonItemFix.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemFix.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemBackup
			// 
			resources.ApplyResources(this.barButtonItemBackup, "barButtonItemBackup");
			this.barButtonItemBackup.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemBackup.Id = 15;
			this.barButtonItemBackup.Name = "barButtonItemBackup";
			this.barButtonItemBackup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemBackup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemRestore
			// 
			resources.ApplyResources(this.barButtonItemRestore, "barButtonItemRestore");
			this.barButtonItemRestore.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Database));
			this.barButtonItemRestore.Id = 16;
			this.barButtonItemRestore.Name = "barButtonItemRestore";
			this.barButtonItemRestore.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemRestore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// barButtonItemOpenFolder
			// 
			resources.ApplyResources(this.barButtonItemOpenFolder, "barButtonItemOpenFolder");
			this.barButtonItemOpenFolder.Glyph = ((System.Drawing.Image)(ContactLists.Properties.Resources.Load));
			this.barButtonItemOpenFolder.Id = 17;
			this.barButtonItemOpenFolder.Name = "barButtonItemOpenFolder";
			this.barButtonItemOpenFolder.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonItemOpenFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButton_ItemClick);
			// 
			// ContactsDatabasesBox
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "ContactsDatabasesBox";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Open(ContactsDatabases contactsDatabases)
		{
			ContactsDatabases = contactsDatabases;

			listView.Items.Clear();
			for (int i=0; i<ContactsDatabases.Count; i++)
			{
				ContactsDatabase db = ContactsDatabases[i];
				listView.Items.Add(GetItem(db));
			}
			// Selects the first row so toolbar actions have a target.
			if (listView.Items.Count>0) listView.Items[0].Selected = true;
		}
		public void New()
		{
			try
			{
				EnterDatabaseNameDlg dlg = new EnterDatabaseNameDlg();
				bool bExists = false;
				do
				{
					if (dlg.Open() != DialogResult.OK) return;
					// Asks again until a name with no existing file is chosen or the dialog is
					// cancelled.
					bExists = File.Exists(dlg.DatabasePath + "\\" + dlg.DatabaseName + ".mdb");
					if (bExists)
					{
						Dialogs.Information(ContactLists.Properties.messages.The_file_with_this_name_already_exists_ + " \r\n " + ContactLists.Properties.messages.Please__enter_another_name_);
					}
				}
				while (bExists);

				ContactsDatabase db = new ContactsDatabase(dlg.DatabaseName, dlg.DatabasePath);
				// Keys are names only, so a same-named database in another folder is refused.
				if (!ContactsDatabases.Contains(db.Name))
				{
					db.CreateDatabase();
					this.ContactsDatabases.Add(db);
					listView.Items.Add(GetItem(db)).Selected = true;
				}
				else MessageBox.Show(ContactLists.Properties.messages.This_database_name__already_exists_);
			}
			catch(Exception ex) { ExMgr.Error(ex); }
		}

		ListViewItem GetItem(ContactsDatabase db)
		{
			ListViewItem item = new ListViewItem(new string[] { db.Name, db.Path, db.Size.ToString() });
			item.Tag = db;
			// State image 3 marks the current database; other rows have no state image.
			if (db.IsCurrent) item.StateImageIndex = 3;
			return item;
		}
		public void Remove()
		{
			try
			{
				if (Dialogs.Confirm(std.AreYouSure) != DialogResult.OK) return;
				
				// Removes from the collection first (which saves it), then drops the row at the
				// same index.
				ContactsDatabases.RemoveAt(index);
				listView.Items.RemoveAt(index);
				if (listView.Items.Count>0) listView.Items[0].Selected = true;
			}
			catch(Exception ex) { ExMgr.Error(ex); }
		}

		private void barButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) 
		{ 
			if (e.Item == barButtonItemNew) 
			{
				New();
			}
			else if (e.Item == barButtonItemOpenDatabase)
			{
				String filename = Dialogs.SelectFile("Access database|*.mdb");
				if (filename == null) return;
				if (!File.Exists(filename))
				{
				    return;
				}
				// The file name without extension becomes the key and the folder the Path, which
				// rebuilds the same FileName.
				string name = Path.GetFileNameWithoutExtension(filename);
				string path = Path.GetDirectoryName(filename);

				if (!ContactsDatabases.Contains(name))
				{
					ContactsDatabase db = new ContactsDatabase(name, path);
					this.ContactsDatabases.Add(db);
					listView.Items.Add(GetItem(db)).Selected = true;
				}
				else MessageBox.Show(ContactLists.Properties.messages.This_database_name__already_exists_);
			}
			else
			{
				if (listView.SelectedIndices.Count >= 1)
				{
					index = listView.SelectedIndices[0];
					ContactsDatabase db = ContactsDatabases[index];

					if (e.Item == barButtonItemRemove)
					{
						// Removing the current database is refused.
						if (db.IsCurrent) { Dialogs.Information(ContactLists.Properties.messages.The_current_database_can_t_be_removed); return; }
						Remove();
					}
					else if (e.Item == barButtonItemSelect)
					{
						// The setter saves the list; the marker then moves to the chosen row and
						// the shared list is reopened on it.
						ContactsDatabases.Current = db;

						listView.BeginUpdate();
						for (int i = 0; i < listView.Items.Count; i++) listView.Items[i].StateImageIndex = -1;
						listView.Items[index].StateImageIndex = 3;
						listView.EndUpdate();

						StaticLists.Lists.Close();
						StaticLists.Lists.Open(db);
						StaticLists.Lists.ContactListsBox.Bind(StaticLists.Lists);

					}
					else if (e.Item == barButtonItemOpenFolder)
					{
						Tools.ShellExecute(db.Path);
					}
					else
					{
						// The current database's connection is closed so its file can be moved or
						// overwritten.
						if (db.IsCurrent) StaticLists.Lists.Close();

						// Fix and compact run the same operation.
						if (e.Item == barButtonItemCompact || e.Item == barButtonItemFix)
						{
							ContactsDatabases[index].CompactDatabase();
						}
						else if(e.Item == barButtonItemBackup)
						{
							ContactsDatabases[index].BackupDatabase();
						}
						else if(e.Item == barButtonItemRestore)
						{
							ContactsDatabases[index].RestoreDatabase();
						}
						if (db.IsCurrent)
						{
							StaticLists.Lists.Open(db);
							StaticLists.Lists.ContactListsBox.Bind(StaticLists.Lists);
						}
						// Refreshes the size column, since compacting or restoring can change the
						// file.
						listView.Items[index].SubItems[2].Text = ContactsDatabases[index].Size.ToString();
					}
				}
			}
		}
	}
}
