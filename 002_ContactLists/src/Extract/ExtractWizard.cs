/*
 * Runs a two-page wizard that moves addresses from one contact list to another according to an
 * ExtractKind: subscribed, unsubscribed, good, bad, duplicates or all. Open(mode) stores the kind,
 * sets the form title and preselects a destination option, and Do handles the button actions of
 * the "Extract" and "Progress" pages. When the Progress page opens, Do picks the worker:
 * ExtractDublicates for duplicates, or otherwise Extract with Operation set to the matching row
 * predicate. Each worker rewrites ListName on the chosen rows, adjusts the cached list counts and
 * reports back to the UI thread through Invoke.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using ADODB;
using DevExpress.XtraTab;
using System.Threading;
namespace ContactLists.Extract {
	/// <summary>
	/// Мастер извлечения адресов
	/// </summary>
	public class ExtractWizard : Common.WizardBase {
		private System.ComponentModel.Container components;
		/// <summary>
		/// Chooses both the form title and default destination in Open, and the worker and
		/// predicate started on the Progress page.
		/// </summary>
		public enum ExtractKind{ Subscribed, Unsubscribed, Duplicates, Good, Bad, All };
		private ExtractKind mode;
	
		/// <summary>
		/// Row test that tells whether the recordset's current row should be moved.
		/// </summary>
		private delegate bool DelegateOperation(Recordset rs);
		
		/// <summary>
		/// Set when the worker starts and cleared by CloseThread after an abort, so Cancel followed
		/// by FormClosed aborts at most once.
		/// </summary>
		public bool execute;
		private System.Threading.Thread thread;
		private ConnectionClass cn;
		private List SourceList;
	
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private FromToBox fromToBox;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private System.Windows.Forms.Label labelContactsInfo;
		private ContactLists.ProgressBox progressBox;
	
		private List ResultList;
		/// <summary>
		/// Assigned on the UI thread before the worker starts and called once per row by Extract;
		/// Duplicates mode does not use it.
		/// </summary>
		private DelegateOperation Operation;

		public ExtractWizard() {
			InitializeComponent();
			tabsHelper = new Common.TabsHelper(this, this.xtraTabControl, this.panel);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractWizard));
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.fromToBox = new FromToBox();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.progressBox = new ContactLists.ProgressBox();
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
			resources.ApplyResources( this.panel, "panel" );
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
			this.xtraTabPage1.Controls.Add(this.fromToBox);
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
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
			// ExtractWizard
			// 
			this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "ExtractWizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExtractWizard_FormClosed);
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
		
		/// <summary>
		/// Открытие мастера извлечения соответвующего типу (<see cref="ExtractKind" />).
		/// </summary>
		/// <param name="mode">Тип извлечения</param>
		public DialogResult Open(ExtractKind mode) {
			// Stored first because Do reads it again when the Progress page opens.
			this.mode = mode;
			fromToBox.Open(ListsManager.Lists);
			fromToBox.SourceListName = StaticLists.ListManager.SelectedListName;
			// Status-based kinds default to a new list, Duplicates defaults to the recycle list,
			// and All defaults to moving into another list.
			switch(mode) {
				case ExtractKind.Subscribed: 
					this.Text = Properties.messages.Extract_Subscribed_Emails;
					fromToBox.radioButtonMoveToNewList.Checked = true;
				break;
				case ExtractKind.Unsubscribed: 
					this.Text = Properties.messages.Extract_Unsubscribed_Emails;
					fromToBox.radioButtonMoveToNewList.Checked = true;
				break;
				case ExtractKind.Good :
					this.Text = Properties.messages.Extract_Good_Emails;
					fromToBox.radioButtonMoveToNewList.Checked = true;
				break;
				case ExtractKind.Bad :
					this.Text = Properties.messages.Extract_Bad_Emails;
					fromToBox.radioButtonMoveToNewList.Checked = true;
				break;
				case ExtractKind.Duplicates: 
					this.Text = Properties.messages.Extract_Duplicates;
					fromToBox.radioButtonRecycle.Checked = true;
				break;
				case ExtractKind.All: 
					this.Text = Properties.messages.Move_All_Addresses_To_Other_List;
					fromToBox.radioButtonMove.Checked = true;
				break;
				// A value outside the enum, for example an int cast to ExtractKind, throws before
				// the dialog is shown.
				default: throw new Exception("Unknown mode");
			}
			Go("Extract");
			return ShowDialog();
		}

		protected override void Do(ActionType actionType) {
			if(tabsHelper.curTabName == "Extract") {
				switch(actionType) {
					case ActionType.Prev: break;
					case ActionType.Open:
						labelStep.Text = Properties.messages.Specify_destination;
						labelDescription.Text = Properties.messages.Select_an_existing_contact_list_or_create_a_new_one;
					
						buttonPrev.Enabled = false;
						buttonNext.Text = Properties.messages.Next;
					break;
					case ActionType.Next:
						SourceList = ListsManager.Lists[fromToBox.SourceListName];
						string name = "";
						switch (fromToBox.Destination) {
							case (ToListChoiceEnum.Exist):
								name = fromToBox.NameExistList;
								ResultList = ListsManager.Lists[name];
								break;
							case (ToListChoiceEnum.New):
								name = fromToBox.NameNewList;
								// An empty new-list name shows an error and returns, so the wizard
								// stays on this page.
								if (name.Length == 0) {
									Common.Dialogs.ThreadSafeError(this,Properties.messages.List_name_is_invalid_);
									return;
								}
								ResultList = new List(name, "");
								ListsManager.Lists.Add(ResultList);
								break;
							case (ToListChoiceEnum.Recycle) :
								ResultList = ListsManager.Lists["Recycle"];
								break;
						}
						// The destination is flagged for refresh here, and again by the worker
						// after rows are moved.
						ResultList.needRefresh = true;
						StaticLists.ListManager.SelectedList = ResultList;
						Go("Progress");
					break;
				}
				return;
			}
			if(tabsHelper.curTabName == "Progress") {
				switch(actionType) {
					case ActionType.Open:
						this.labelStep.Text = Properties.messages.Progress;
						labelDescription.Text = "";
						try {
							buttonNext.Text = FinishText;
						
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
						
							execute = true;
						
							// Operation is assigned before the thread is created, so Extract never
							// runs without a predicate.
							switch (mode) {
								case ExtractKind.Duplicates:
									thread  = new Thread(new ThreadStart(ExtractDublicates)); 
								break;
								case ExtractKind.Subscribed:
									Operation = Subscribed;
									thread  = new Thread(new ThreadStart(Extract)); 
								break;
								case ExtractKind.Unsubscribed:
									Operation = Unsubscribed;
									thread  = new Thread(new ThreadStart(Extract));
								break;
								case ExtractKind.Good:
									Operation = Good;
									thread  = new Thread(new ThreadStart(Extract));
								break;
								case ExtractKind.Bad:
									Operation = Bad;
									thread  = new Thread(new ThreadStart(Extract));
								break;
								case ExtractKind.All:
									Operation = All;
									thread  = new Thread(new ThreadStart(Extract));
								break;
							}
							// The worker reads localized messages, so it runs in the application's
							// culture.
							thread.CurrentCulture = StaticLists.cultureInfo;
							thread.CurrentUICulture = StaticLists.cultureInfo;
							thread.IsBackground = true;
							thread.Start();
						}
						catch(Exception ex) {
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

		private void buttonCancel_Click(object sender, System.EventArgs e) {
			CloseThread();
			Close();
		}
		/// <summary>
		/// SubscriptionStatus goes through Convert.ToBoolean, so Subscribed and Unsubscribed always
		/// pick complementary rows.
		/// </summary>
		private bool Subscribed(Recordset rs) {
			return Convert.ToBoolean(rs.Fields["SubscriptionStatus"].Value);
		}
		private bool Unsubscribed(Recordset rs) {
			return !Convert.ToBoolean(rs.Fields["SubscriptionStatus"].Value);
		}
		/// <summary>
		/// Good needs StatusCode exactly 1 and Bad needs more than 1, so a row with StatusCode 0
		/// matches neither and stays in the source list.
		/// </summary>
		private bool Good(Recordset rs) {
			return Convert.ToInt32(rs.Fields["StatusCode"].Value) == 1;
		}
		private bool Bad(Recordset rs) {
			return Convert.ToInt32(rs.Fields["StatusCode"].Value) > 1;
		}
		/// <summary>
		/// Accepts every row, so All moves the whole source list.
		/// </summary>
		private bool All(Recordset rs) {
			return	true;
		}

		public void ExtractDublicates() {
			int counter = 0;
			RecordsetClass rs = null;
			try{
				progressBox.StatusTS = Properties.messages.Processing___;
				progressBox.MaximumTS = SourceList.GetCleanCount();
				int i = progressBox.ValueTS = 0;
				cn = SourceList.GetConnection();
				
				rs = new RecordsetClass();
				// Ordering by email and then Id places equal addresses next to each other with the
				// lowest Id first, and that first row is the one kept.
				string command = "select * from Addresses where ListName='" + SourceList.Name.Replace("'", "''") + "'order by email, Id";
				rs.Open(
					command,
					cn,
					CursorTypeEnum.adOpenDynamic,
					LockTypeEnum.adLockOptimistic,
					(int)(CommandTypeEnum.adCmdText));

				string CurrentEmail = "";
				string PrevEmail = "";
				while (!rs.EOF) {
					try {
						
						CurrentEmail = ((string)rs.Fields["Email"].Value).ToLower();
						
						// Each row is compared only with the row just before it, which is why the
						// ORDER BY is needed.
						if (PrevEmail == CurrentEmail) {
							rs.Fields["ListName"].Value  = ResultList.Name;
							rs.Update(Missing.Value, Missing.Value);
							counter++;
						}
						
					} catch (Exception exc) {
						Common.ExMgr.Alert(exc);
						rs.CancelUpdate();
					}
					progressBox.ValueTS = ++i;
					// PrevEmail advances on moved rows too, so a run of three equal addresses
					// keeps the first and moves the other two.
					PrevEmail = CurrentEmail;
					rs.MoveNext();
				}
				StaticLists.Lists[SourceList.Name].Count-=counter;
				StaticLists.Lists[ResultList.Name].Count+=counter;
				StaticLists.Lists[SourceList.Name].needRefresh = true;
				StaticLists.Lists[ResultList.Name].needRefresh = true;
			}
			catch(Exception exc) {
				Common.ExMgr.Error(exc);
			}
			finally {
				Common.Tools.Close(rs);
				Common.Tools.Close(cn);
			}
			SourceList.cleanCount = false;
			progressBox.StatusTS = Properties.messages.Process_is_completed;
			Invoke(new Common.VoidStringDelegate( SetInfo ),new object[]{string.Format("{0} {1}",counter,Properties.messages.contacts_have_been_extracted)});
			Invoke(new Common.VoidDelegate(EnableButtonNext));
			Common.Tools.GarbageCollect();
		}

		private void SetInfo(string text) {
			labelContactsInfo.Text = text;
		}
		private void EnableButtonNext() {
			buttonNext.Enabled = true;
		}
		/// <summary>
		/// Moves every source row for which Operation returns true; it uses a local connection, not
		/// the cn field.
		/// </summary>
		private void Extract() {
			int counter = 0;
			ConnectionClass cn = null;
			RecordsetClass rs = null;
			try {
				progressBox.StatusTS = Properties.messages.Processing___;
				progressBox.MaximumTS = SourceList.GetCleanCount();
				int i = progressBox.ValueTS = 0;
				cn = SourceList.GetConnection();
				
				rs = new RecordsetClass();
				string command = "select * from Addresses where (ListName= '" + SourceList.Name.Replace("'", "''") + "')";
				rs.Open(
					command,
					cn,
					CursorTypeEnum.adOpenDynamic,
					LockTypeEnum.adLockOptimistic,
					-1);

				while (!rs.EOF) {
					try {
						if(Operation(rs)) {
							rs.Fields["ListName"].Value  = ResultList.Name;
							rs.Update(Missing.Value, Missing.Value);
							counter++;
						}
					} catch (Exception exc) {
						Common.ExMgr.Alert(exc);
						rs.CancelUpdate();
					}
					progressBox.ValueTS = ++i;
					rs.MoveNext();
				}
				// Cached counts shift by the number of moved rows; if an exception escapes the
				// loop, this step is skipped.
				StaticLists.Lists[SourceList.Name].Count-=counter;
				StaticLists.Lists[ResultList.Name].Count+=counter;
				StaticLists.Lists[SourceList.Name].needRefresh = true;
				StaticLists.Lists[ResultList.Name].needRefresh = true;
			}
			catch(Exception exc) {
				Common.ExMgr.Error( exc );
			}
			finally {
				// Recordset and connection are closed whether the loop finished or failed.
				Common.Tools.Close(rs);
				Common.Tools.Close(cn);
			}
			// Runs even after a failure, so cleanCount is always reset.
			SourceList.cleanCount = false;
			progressBox.StatusTS = Properties.messages.Process_is_completed;
			// UI controls are updated through Invoke because this code runs on the worker thread.
			Invoke(new Common.VoidStringDelegate( SetInfo ),new object[]{string.Format("{0} {1}",counter,Properties.messages.contacts_have_been_extracted)});
			Invoke(new Common.VoidDelegate(EnableButtonNext));
			Common.Tools.GarbageCollect();
		}

		private void ExtractWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
			CloseThread();
		}
		private void CloseThread() {
			try {
				if(execute && thread != null) {
					thread.Abort();
					execute = false;
				}
			}
			catch(Exception exc) {
				Common.ExMgr.Alert(exc);
			}
		}

	}
}
