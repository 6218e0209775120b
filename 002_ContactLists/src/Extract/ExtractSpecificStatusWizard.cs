/*
 * Moves the contacts that have one chosen sending-result status out of a source list and into an
 * existing list, a new list or the "Recycle" list, using a two-step wizard. Open fills the source
 * and destination box and the status combo, then shows the "Extract" tab modally. On Next, Do
 * turns the chosen status name into its numeric code, resolves the destination list and switches
 * to "Progress". Opening that tab starts a background thread that rewrites ListName on each
 * matching Addresses row and adjusts both lists' cached counts. The thread reports back through
 * Invoke and enables Next, which closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Common;
using ContactLists.Properties;
using ADODB;

namespace ContactLists.Extract
{
	public class ExtractSpecificStatusWizard : WizardBase
	{
		private System.ComponentModel.Container components = null;

		private List SourceList;
		private List ResultList;

		public bool execute = false;
		private Thread thread;
		private ConnectionClass cn;

		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		ProgressBox progressBox;
		System.Windows.Forms.ComboBox comboBoxStatus;
		System.Windows.Forms.Label label1;
		FromToBox fromToBox;

		string status = string.Empty;
		System.Windows.Forms.Label labelContactsInfo;

		/// <summary>
		/// Status code compared with each row's StatusCode; set in Do from the chosen name, and
		/// left at its previous value if no SendingResults entry has that name.
		/// </summary>
		private int code;

		public ExtractSpecificStatusWizard()
		{
			InitializeComponent();
			this.tabsHelper = new TabsHelper(this, xtraTabControl, panel);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractSpecificStatusWizard));
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.comboBoxStatus = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.fromToBox = new ContactLists.FromToBox();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.progressBox = new ProgressBox();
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
			// xtraTabControl
			// 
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
			this.xtraTabPage1.Controls.Add(this.comboBoxStatus);
			this.xtraTabPage1.Controls.Add(this.label1);
			this.xtraTabPage1.Controls.Add(this.fromToBox);
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			// 
			// comboBoxStatus
			// 
			this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxStatus, "comboBoxStatus");
			this.comboBoxStatus.Name = "comboBoxStatus";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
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
			// ExtractSpecificStatusWizard
			// 
			this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "ExtractSpecificStatusWizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExtractSpecificStatusWizard_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage1.PerformLayout();
			this.xtraTabPage2.ResumeLayout(false);
			this.xtraTabPage2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public DialogResult Open()
		{
			fromToBox.Open(ListsManager.Lists);
			fromToBox.SourceListName = StaticLists.ListManager.SelectedListName;
			fromToBox.radioButtonMoveToNewList.Checked = true;

			comboBoxStatus.Items.Clear();
			// The combo holds names only, so Do finds the code again by name; with duplicate names
			// the last match wins, because that loop does not break.
			for( int i = 0; i < StaticLists.SendingResults.Count; i++ )
			{
				comboBoxStatus.Items.Add( StaticLists.SendingResults[i].Name );
			}
			if( comboBoxStatus.Items.Count > 0 )
			{
				comboBoxStatus.SelectedIndex = 0;
			}

			Go( "Extract" );
			return ShowDialog();
		}

		protected override void Do(WizardBase.ActionType actionType)
		{
			#region Action for "Extract"
			if( tabsHelper.curTabName == "Extract" )
			{
				switch( actionType )
				{
					case WizardBase.ActionType.Open:
						labelStep.Text = messages.Specify_destination;
						labelDescription.Text = messages.Select_existing_list_or_enter_name_of_a_new_one;
						buttonPrev.Enabled = false;
						buttonNext.Text = messages.Next;
						break;

					case WizardBase.ActionType.Next:
						if( comboBoxStatus.SelectedItem == null )
						{
							Dialogs.ThreadSafeError( this, messages.The_status_must_be_selected_ );
							return;
						}
						status = comboBoxStatus.SelectedItem.ToString();
						for( int i = 0; i < StaticLists.SendingResults.Count; i++ )
						{
							if( StaticLists.SendingResults[i].Name == status )
							{
								code = StaticLists.SendingResults[i].Code;
							}
						}

						// Read here, on the UI thread, before the worker starts, because the
						// worker uses SourceList and ResultList without locking.
						SourceList = ListsManager.Lists[fromToBox.SourceListName];
						string name = "";
						switch( fromToBox.Destination )						
						{
							case ToListChoiceEnum.Exist:
								name = fromToBox.NameExistList;
								ResultList = ListsManager.Lists[name];
								break;

							case ToListChoiceEnum.New:
								name = fromToBox.NameNewList;
								// Only an empty name is rejected; the new list is added to
								// ListsManager.Lists at once, so it stays even if the extraction
								// is later cancelled.
								if( name.Length == 0 )
								{
									Dialogs.ThreadSafeError( this, messages.List_name_is_invalid_ );
									return;
								}
								ResultList = new List( name, "" );
								ListsManager.Lists.Add( ResultList );
								break;

							case ToListChoiceEnum.Recycle:
								ResultList = ListsManager.Lists["Recycle"];
								break;

						}
						StaticLists.ListManager.SelectedList = ResultList;
						Go( "Progress" );
						break;
				}
				return;
			}
			#endregion

			#region Action for "Progress"
			if( tabsHelper.curTabName == "Progress" )
			{
				switch( actionType )
				{
					case WizardBase.ActionType.Open:
						labelStep.Text = messages.Progress;
						labelDescription.Text = "";
						try
						{
							buttonNext.Text = WizardBase.FinishText;
							buttonNext.Enabled = false;
							buttonPrev.Enabled = false;
							execute = true;
							// Runs on a background thread so the form stays responsive; the
							// culture is copied so the messages the worker reads use the
							// application culture.
							thread = new System.Threading.Thread( new ThreadStart( ExtractSpecificStatus ) );
							thread.CurrentCulture = StaticLists.cultureInfo;
							thread.CurrentUICulture = StaticLists.cultureInfo;
							thread.IsBackground = true;
							thread.Start();
						}
						catch( Exception ex )
						{
							MessageBox.Show( ex.Message );
						}

						break;

					case WizardBase.ActionType.Next:
						DialogResult = DialogResult.OK;
						Close();
						break;

					case WizardBase.ActionType.Prev:
						Go( "Extract" );
						break;

				}
			}
			#endregion
		}

		/// <summary>
		/// Runs on the worker thread: it touches the UI only through the progressBox members ending
		/// in TS and through Invoke.
		/// </summary>
		private void ExtractSpecificStatus()
		{
			int count = 0;
			ADODB.ConnectionClass cn = null;
			ADODB.RecordsetClass rs = null;
			try
			{
				progressBox.StatusTS = messages.Processing___;
				progressBox.MaximumTS = SourceList.GetCleanCount();
				int value = progressBox.ValueTS = 0;

				cn = SourceList.GetConnection();
				rs = new RecordsetClass();
				// Single quotes in the list name are doubled so the name stays one SQL literal,
				// e.g. O'Neil becomes 'O''Neil'.
				string strSQL = "select * from Addresses where (ListName = '" + SourceList.Name.Replace( "'", "''" ) + "')";
				rs.Open( strSQL, cn, CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText );
				while( !rs.EOF )
				{
					// A failure on one row is reported, its pending edit is cancelled and the loop
					// goes on with the next row.
					try
					{
						if( Convert.ToInt32( rs.Fields["StatusCode"].Value ) == code )
						{
							rs.Fields["ListName"].Value = ResultList.Name;
							rs.Update( Type.Missing, Type.Missing );
							count++;
						}
					}
					catch( Exception ex )
					{
						ExMgr.Alert( ex );
						rs.CancelUpdate();
					}
					// Advances once for every row read, matched or not; the maximum comes from
					// GetCleanCount, not from this query.
					progressBox.ValueTS = ++value;
					rs.MoveNext();
				}

				// Uses only the rows actually updated: with 40 matches among 100 rows, the source
				// count drops by 40 and the destination count rises by 40. If the loop throws,
				// these steps are skipped, but rows already saved stay moved.
				StaticLists.Lists[SourceList.Name].Count -= count;
				StaticLists.Lists[ResultList.Name].Count += count;

				StaticLists.Lists[SourceList.Name].needRefresh = true;
				StaticLists.Lists[ResultList.Name].needRefresh = true;
			}
			catch( Exception ex )
			{
				ExMgr.Error( ex );
			}
			finally
			{
				Tools.Close( rs );
				Tools.Close( cn );
			}
			
			// Placed after finally, so it runs even when the extraction failed.
			SourceList.cleanCount = false;

			progressBox.StatusTS = messages.Process_is_completed;
			// The label belongs to the UI thread, so the text is passed through Invoke.
			this.Invoke( new VoidStringDelegate( SetInfo ), new object[] {count + " " + messages.contacts_have_been_extracted} );
			this.Invoke( new VoidDelegate( EnableButtonNext ) );

			Tools.GarbageCollect();
		}

		private void SetInfo( string text )
		{
			labelContactsInfo.Text = text;
		}

		private void EnableButtonNext()
		{
			buttonNext.Enabled = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			CloseThread();
			Close();
		}

		private void ExtractSpecificStatusWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			CloseThread();
		}

		private void CloseThread()
		{
			try
			{
				if( thread != null )
				{
					if( execute )
					{
						// Aborts only while execute is set; execute is then cleared so a second
						// call does nothing.
						thread.Abort();
						execute = false;
					}
				}
			}
			catch( Exception ex )
			{
				ExMgr.Alert( ex );
			}
		}
	}
}
