/*
 * Coordinates contact lists between the shared Lists collection, a WinForms tree view and the
 * import, export, extract and list-operation wizards. Bind must run before BindTreeView, because
 * the tree is filled from the static Lists that Bind stores. The static Lists and Registration
 * fields are shared by every instance. Selection is held both as a List and as its name: tree
 * selection sets SelectedListName, which looks the list up in Lists, and the wizard methods read
 * or return SelectedList. Most actions catch exceptions, report them through Common.ExMgr.Error
 * and fall back to Cancel, false, null or the current selection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using ADODB;

namespace ContactLists 
{
	public class ListsManager
	{
		[NonSerialized]
		public static Registration Registration = new Registration();

		[NonSerialized]
		public static Lists Lists = null;

		[NonSerialized]
		List selectedList = null;

		public List SelectedList
		{
			get
			{
				return selectedList;
			}
			set
			{
				// The setter keeps selectedListName in step with the list: null gives an empty
				// name, otherwise the list's own Name is copied.
				selectedList = value; 
				if (selectedList == null)
				{
					selectedListName = ""; 
					return;
				}
				selectedListName = selectedList.Name;
			}
		}

		[NonSerialized]
		string selectedListName = "";

		public string SelectedListName
		{
			get
			{
				return selectedListName;
			}
			set
			{
				// A null name is ignored and leaves the selection unchanged. Otherwise the list is
				// looked up by name in Lists and routed through SelectedList, so selectedListName
				// ends up as the found list's Name, or empty if the lookup yields null.
				if (value == null) {return;}
				SelectedList = Lists[value];
			}
		}

		[NonSerialized]
		readonly StatusBarPanel statusBar = null;

		[NonSerialized]
		int listImageIndex = 0;

		[NonSerialized]
		Form mainForm = null;

		[NonSerialized]
		int recycleImageIndex = 0;

		[NonSerialized]
		TreeNode treeNodeLists = null;

		[NonSerialized]
		TreeView treeView = null;

		public void OnListsChanged()
		{
		}

		public void OnSelectedListChanged(string name)
		{
			// Compares every child of the lists node against the name, so if two nodes share that
			// text the last one is selected. When no node matches, the tree selection is left as
			// it was.
			for (int i = 0; i < treeNodeLists.Nodes.Count; i++)
			{
				if (treeNodeLists.Nodes[i].Text == name)
				{
					treeView.SelectedNode = treeNodeLists.Nodes[i];
				}
			}
		}

		public ArrayList GetUserFields()
		{
			// Collects the column names of the Addresses table by opening a recordset on the
			// shared Lists connection. For example, a table with columns Email and Name yields
			// ["Email", "Name"]. If opening or reading fails, the recordset is closed and whatever
			// names were gathered so far are returned, which may be an empty list.
			ArrayList ar = new ArrayList();
			RecordsetClass rc = new RecordsetClass();

			try
			{
				rc.Open("SELECT * FROM Addresses", Lists.cn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, 0);
				for (int i = 0; i < rc.Fields.Count; i++)
				{
					ar.Add(rc.Fields[i].Name);
				}
				Common.Tools.Close(rc);
			}
			catch (Exception) 
			{
				Common.Tools.Close(rc);
				return ar;
			}
			return ar;
		}

		public bool Exist(string[] names, string Value)
		{
			// Uses an ordinal == comparison, so matching is case-sensitive. An empty array gives
			// false, and names itself must not be null.
			if (names.Length == 0) {return false;}
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i] == Value) {return true;}
			}
			return false;
		}

		public void Bind(Form mainForm, Lists lists)
		{
			try
			{
				this.mainForm = mainForm;
				// Stores the collection in the static field, so every ListsManager instance sees
				// it. It then subscribes OnListsChanged to the collection's Changed event.
				Lists = lists;
				Lists.Changed += new Lists.SomethingChanged(OnListsChanged);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
		}

		public void BindTreeView(TreeView treeView, TreeNode treeNodeLists, int location,
			int listImageIndex, int recycleImageIndex)
		{
			this.treeView = treeView;
			this.treeNodeLists = treeNodeLists;

			this.listImageIndex = listImageIndex;
			this.recycleImageIndex = recycleImageIndex;

			// Handlers are attached on each call, so this method is meant to run once per tree
			// view; a second call would add the handlers and nodes again.
			treeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
			treeView.MouseUp += new MouseEventHandler(treeView_MouseUp);
			treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
			treeView.AfterLabelEdit += new NodeLabelEditEventHandler(treeView_AfterLabelEdit);

			// Adds one node per list, skipping the list named "Recycle". Each node's Tag holds its
			// List. A single Recycle node without a Tag is then appended, so it always comes last
			// under the lists node.
			for (int i = 0; i < Lists.Count; i++)
			{
				if (Lists[i].Name == "Recycle") {continue;}
				TreeNode node = new TreeNode(Lists[i].Name, this.listImageIndex, this.listImageIndex);
				node.Tag = Lists[i];
				treeNodeLists.Nodes.Add(node);
			}
			TreeNode recycle = new TreeNode("Recycle", recycleImageIndex, recycleImageIndex);
			this.treeNodeLists.Nodes.Add(recycle);
		}

		public DialogResult ImportFromTextFile()
		{
			try
			{
				// Each import method follows the same pattern: it opens its wizard with this
				// manager and returns the wizard's result. If an exception is thrown, it is
				// reported and Cancel is returned.
				Import.Text.TextImportWizard tw = new Import.Text.TextImportWizard();
				return tw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;
		}

		public DialogResult ImportFromAnyFile()
		{
			try
			{
				Import.Text.AnyFileImportWizard tw = new Import.Text.AnyFileImportWizard();
				return tw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;
		}

		public DialogResult ImportWAB()
		{
			try
			{
				Import.WAB.WABImportWizard wiw = new Import.WAB.WABImportWizard();
				return wiw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;
		}

		public DialogResult ImportDB()
		{
			try
			{
				Import.DB.DatabaseImportWizard diw = new Import.DB.DatabaseImportWizard();
				return diw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;
		}

		public DialogResult ImportExcel()
		{
			try
			{
				ExcelImportWizard exw = new ExcelImportWizard();
				return exw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;
		}

		public DialogResult ImportOutlook()
		{
			try
			{
				Import.Outlook.ImportOutlookWizard wiw = new Import.Outlook.ImportOutlookWizard();
				return wiw.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return DialogResult.Cancel;			
		}

		public void ExportToTextFile()
		{
			try
			{
				Export.Text.TextExportWizard etw = new Export.Text.TextExportWizard();
				// The text and Excel2 exports receive the current SelectedList. The database and
				// old Excel exports receive only the manager.
				etw.Open(SelectedList, this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}			
		}

		public void ExportDB()
		{
			try
			{
				Export.Db.DatabaseExportWizard eew = new Export.Db.DatabaseExportWizard();
				eew.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}			
		}

		public void ExportExcel()
		{
			try
			{
				Export.Text.ExportExcel2Wizard eew = new Export.Text.ExportExcel2Wizard();
				eew.Open(SelectedList, this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}			
		}

		public void ExportExcelOld()
		{
			try
			{
				Export.Excel.ExcelExportWizard eew = new Export.Excel.ExcelExportWizard();
				eew.Open(this);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}				
		}

		/// <summary>
		/// Removes list. Return true is succeded.
		/// </summary>
		public bool RemoveList(string list)
		{
			// Returns true only when the user answers Yes and Lists.Remove does not throw. A
			// removal error is reported and gives false.
			if (DialogResult.Yes == MessageBox.Show(mainForm, ContactLists.Properties.messages.Do_you_really_want_to_delete_list_, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
			{
				try
				{
					Lists.Remove(list);
					return true;
				}
				catch(Exception E)
				{
					Common.ExMgr.Error(E);
				}
			}
			return false;
		}

		public List ExtractFromDomain()
		{
			try
			{
				Extract.ExtractFromDomainWizard efdw = new Extract.ExtractFromDomainWizard();
				// Returns SelectedList as it stands after the wizard closes. It returns the same
				// even after a reported error.
				efdw.Open(Extract.ExtractFromDomainWizard.Modes.Domain);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}			
			return SelectedList;
		}

		public List ExtractNames()
		{
			try
			{
				Extract.ExtractFromDomainWizard efdw = new Extract.ExtractFromDomainWizard();
				efdw.Open(Extract.ExtractFromDomainWizard.Modes.Name);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}			
			return SelectedList;
		}

		public List Intersection()
		{
			try
			{
				// The list names passed to the wizard include the recycle list, and the current
				// selection's name is passed along with them.
				string[] names = Lists.GetListNamesWithRecycle();
				LnList.ListsOperationWizard low = new LnList.ListsOperationWizard();
				low.Open(names, SelectedListName, LnList.ListsOperationWizard.OperationKind.Intersection);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List SubstractList()
		{
			try
			{
				string[] names = Lists.GetListNamesWithRecycle();
				LnList.ListsOperationWizard low = new LnList.ListsOperationWizard();
				low.Open(names, SelectedListName, LnList.ListsOperationWizard.OperationKind.Substract);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List MergeLists()
		{
			try
			{
				string[] names = Lists.GetListNamesWithRecycle();
				LnList.ListsOperationWizard low = new LnList.ListsOperationWizard();
				low.Open(names, SelectedListName, LnList.ListsOperationWizard.OperationKind.Union);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List SplitList() 
		{
			try
			{
				// Reads the selection through StaticLists.ListManager rather than this instance. A
				// list with 10 entries is refused and gives null, while 11 or more opens the
				// wizard. A null selection throws here, and that error is caught and reported.
				if (StaticLists.ListManager.SelectedList.Count <= 10)
				{
					Common.Dialogs.Warning(ContactLists.Properties.messages.Choose_list_which_contain_more_than_10_emails_);
					return null;
				}
				SplitListWizard slw = new SplitListWizard();
				slw.Open();
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractSurplus()
		{
			try
			{
				Extract.ExtractSurplusWizard ssw = new Extract.ExtractSurplusWizard();
				ssw.Open();                                                      
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractExactNumber()
		{
			try
			{
				Extract.ExtractExactNumberWizard eenw = new Extract.ExtractExactNumberWizard();
				eenw.Open();
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractUnsubscribedEmails()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				ew.Open(Extract.ExtractWizard.ExtractKind.Unsubscribed);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractGoodEmails()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				ew.Open(Extract.ExtractWizard.ExtractKind.Good);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractBadEmails()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				ew.Open(Extract.ExtractWizard.ExtractKind.Bad);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractSpecificStatus()
		{
			try
			{
				Extract.ExtractSpecificStatusWizard essw = new Extract.ExtractSpecificStatusWizard();
				essw.Open();
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;

		}

		public List ExtractSubscribedEmails()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				ew.Open(Extract.ExtractWizard.ExtractKind.Subscribed);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List ExtractDublicates()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				ew.Open(Extract.ExtractWizard.ExtractKind.Duplicates);
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;
		}

		public List NewList()
		{
			// The trial limit applies only while CanSave is false. Once Lists.Count reaches
			// StaticLists.TrialListsCount, the user is told and null is returned.
			if (!Registration.CanSave && Lists.Count >= StaticLists.TrialListsCount)
			{				
				Registration.YouCantCreateList();
				return null;
			}
			NewListDlg nld = new NewListDlg();
			// Existing names, including the recycle list, are handed to the dialog. The name box
			// is focused before the dialog is shown.
			nld.Lists = Lists.GetListNamesWithRecycle();
			nld.ListNameBox.Select();
			DialogResult dr = nld.ShowDialog(mainForm);
			// Any dialog result other than Cancel creates the list and adds it to Lists. Returns
			// the new list, or null on cancel or on a reported failure.
			if (dr != DialogResult.Cancel)
			{
				try
				{
					List list = new List(nld.ListName, nld.Comments);
					Lists.Add(list);
					return list;
				}
				catch(Exception E)
				{
					Common.ExMgr.Error(E);
				}
			}
			return null;
		}

		public bool EditList(List list)
		{
			NewListDlg nld = new NewListDlg();
			nld.Lists = Lists.GetListNamesWithRecycle();
			DialogResult dr = nld.Edit(list, mainForm);
			if(dr != DialogResult.Cancel)
			{
				try
				{
					// Re-assigning SelectedList after the rename refreshes selectedListName to the
					// new Name. Any dialog result except Cancel counts as acceptance.
					list.Rename(nld.ListName, nld.Comments);
					SelectedList = list;
					return true;
				}
				catch(Exception E)
				{
					Common.ExMgr.Error(E);
				}
			}		
			return false;	
		}

		public bool RenameList(List list)
		{
			RenameListDlg nld = new RenameListDlg();
			DialogResult dr = nld.Open(list);
			// Unlike EditList, only OK is accepted here, and the comments are reset to an empty
			// string.
			if(dr == DialogResult.OK)
			{
				try
				{
					list.Rename(nld.ListNewName, "");
					SelectedList = list;
					return true;
				}
				catch(Exception E)
				{
					Common.ExMgr.Error(E);
				}
			}		
			return false;	
		}

		public void Clear()
		{
			try
			{
				List list = SelectedList;
				if (DialogResult.Yes == Common.Dialogs.Question(ContactLists.Properties.messages.Do_you_really_want_to_clear_the_list_))
				{
					// Re-assigning the same list refreshes the cached name. If nothing is
					// selected, list.Clear throws and the error is reported.
					list.Clear();
					SelectedList = list;
				}

			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
		}

		public List MoveList()
		{
			try
			{
				Extract.ExtractWizard ew = new Extract.ExtractWizard();
				// The wizard is closed explicitly after Open returns.
				ew.Open(Extract.ExtractWizard.ExtractKind.All);
				ew.Close();
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
			return SelectedList;			
		}

		public void ManageSubscription()
		{		
			try
			{
				SubscriptionWizard ew = new SubscriptionWizard();
				ew.Open();
				ew.Close();
			}
			catch(Exception E)
			{
				Common.ExMgr.Error(E);
			}
		}

		public void ShowColumnsEditor()
		{
			ColumnEditor ce = new ColumnEditor();
			// Binds the editor to List.TableViewInfo, which is read through the type rather than
			// through a list instance.
			ce.Bind(List.TableViewInfo);
		}

		#region tree inmplementation

		string StatusBarText
		{
			get
			{
				// Throws a plain Exception when no status bar panel is set, which is why
				// treeView_AfterSelect checks statusBar before writing.
				if (statusBar == null) {throw new Exception("NULL reference Exception \n statusBar is not Binded (statusBar = null, TaldaBex)" );}
				return statusBar.Text;
			}
			set
			{
				if (statusBar == null) {throw new Exception("NULL reference Exception \n statusBar is not Binded (statusBar = null, TaldaBex)" );}
				statusBar.Text = value;
			}
		}
		
		public void treeView_MouseUp(object sender, MouseEventArgs e)
		{
			// Any mouse button selects the node under the pointer. On a right click, the root node
			// whose text is "contact lists" (case-insensitive) goes to OnListsContextMenu, and its
			// direct children, matched by the parent's text rather than by treeNodeLists, go to
			// OnListContextMenu.
			treeView.SelectedNode = treeView.GetNodeAt(new System.Drawing.Point(e.X,e.Y));
			if(e.Button == MouseButtons.Right)
			{
				// Point where the mouse is clicked.
				treeView.SelectedNode = treeView.GetNodeAt(new System.Drawing.Point(e.X,e.Y));
				if (treeView.SelectedNode != null)
				{
					if (treeView.SelectedNode.Text.ToLower() == "contact lists")
					{
						OnListsContextMenu(e);
						return;
					}
					if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent.Text.ToLower() == "contact lists")
					{
						OnListContextMenu(e);
						return;
					}
				}
			}
		}

		public void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Node selected is a child node of treeNodeLists
			if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent == treeNodeLists)
			{
				// Only direct children of treeNodeLists change the selection. The node text is
				// resolved through Lists, so the Recycle node selects whatever Lists returns for
				// "Recycle". The e-mail total is shown only when a status bar panel and a list are
				// both present.
				SelectedListName = e.Node.Text;
				if (statusBar != null && SelectedList != null)
				{
					StatusBarText = "Total e-mails:" + SelectedList.GetCleanCount().ToString();
				}
			}
		}

		private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (treeView.SelectedNode.Parent != null && treeView.SelectedNode.Parent.Text.ToLower() == "contact lists")
			{
				// Label is null when the edit is cancelled or left unchanged, so nothing is
				// renamed in that case. Otherwise the rename goes to SelectedList, which must be
				// the list behind the edited node.
				if (e.Label != null)
				{
					SelectedList.Rename(e.Label, "");
					// Sets the field directly so that the name is not looked up again in Lists.
					selectedListName = SelectedList.Name;
				}
			}
		}
		#endregion

		#region Context menu

		public void OnListContextMenu(MouseEventArgs e)
		{
		}

		public void OnListsContextMenu(MouseEventArgs e)
		{
		}

		#endregion

		private void treeView_MouseDown(object sender, MouseEventArgs e)
		{
			// A right click selects the node under the pointer before the button is released, so
			// the context-menu logic in treeView_MouseUp sees the clicked node.
			if(e.Button == MouseButtons.Right)
			{
				// Point where the mouse is clicked.
				treeView.SelectedNode = treeView.GetNodeAt(new System.Drawing.Point(e.X,e.Y));
			}
		}
	}
}
