/*
 * A wizard that subscribes or unsubscribes a set of email addresses. Do dispatches on the current
 * tab name and the action. The Start page records the action and scope into a SubscriptionData and
 * then moves to File or List. Those pages pull addresses from a text file or from typed text, and
 * Progress runs SubscribeProcess on a background thread, which calls SubscriptionManager.Subscribe
 * once per address. The worker and the UI share the execute flag and the thread field, and Cancel
 * or closing the form stops the worker through CloseThread.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Common;

namespace ContactLists
{
	/// <summary>
	/// Summary description for Subscription_Wizard.
	/// </summary>
	public class SubscriptionWizard : WizardBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set true just before the worker starts; the worker checks it before each address and
		/// stops once it is false.
		/// </summary>
		public bool execute;
		private System.Threading.Thread thread;
		private ADODB.ConnectionClass cn;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private ContactLists.Subscription.SubscriptionScopeBox subscriptionScopeBox;
		private System.Windows.Forms.GroupBox groupBox4;
		public System.Windows.Forms.RadioButton radioButtonUnsubscribe;
		public System.Windows.Forms.RadioButton radioButtonSubscribe;
		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.RadioButton radioButtonList;
		public System.Windows.Forms.RadioButton radioButtonFile;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private Common.SelectFileBox selectFileBox;
		private System.Windows.Forms.TextBox textBoxList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelContactsInfo;
		private ProgressBox progressBox;

		/// <summary>
		/// Created in Open, filled page by page, and read by the worker thread.
		/// </summary>
		SubscriptionData data;

		public SubscriptionWizard()
		{
			InitializeComponent();
			this.tabsHelper = new TabsHelper(this, this.xtraTabControl, this.panel);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubscriptionWizard));
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.subscriptionScopeBox = new ContactLists.Subscription.SubscriptionScopeBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioButtonUnsubscribe = new System.Windows.Forms.RadioButton();
			this.radioButtonSubscribe = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radioButtonList = new System.Windows.Forms.RadioButton();
			this.radioButtonFile = new System.Windows.Forms.RadioButton();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.selectFileBox = new Common.SelectFileBox();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.textBoxList = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.labelContactsInfo = new System.Windows.Forms.Label();
			this.progressBox = new ProgressBox();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
			this.xtraTabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			this.xtraTabPage4.SuspendLayout();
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
			// 
			// buttonPrev
			// 
			resources.ApplyResources(this.buttonPrev, "buttonPrev");
			// 
			// xtraTabControl
			// 
			resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
			this.xtraTabControl.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
                                                                                            this.xtraTabPage1,
                                                                                            this.xtraTabPage2,
                                                                                            this.xtraTabPage3,
                                                                                            this.xtraTabPage4});
			// 
			// panelButtons
			// 
			resources.ApplyResources(this.panelButtons, "panelButtons");
			// 
			// xtraTabPage1
			// 
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			this.xtraTabPage1.Controls.Add(this.subscriptionScopeBox);
			this.xtraTabPage1.Controls.Add(this.groupBox4);
			this.xtraTabPage1.Controls.Add(this.groupBox2);
			this.xtraTabPage1.Name = "xtraTabPage1";
			// 
			// subscriptionScopeBox
			// 
			resources.ApplyResources(this.subscriptionScopeBox, "subscriptionScopeBox");
			this.subscriptionScopeBox.Name = "subscriptionScopeBox";
			// 
			// groupBox4
			// 
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Controls.Add(this.radioButtonUnsubscribe);
			this.groupBox4.Controls.Add(this.radioButtonSubscribe);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// radioButtonUnsubscribe
			// 
			resources.ApplyResources(this.radioButtonUnsubscribe, "radioButtonUnsubscribe");
			this.radioButtonUnsubscribe.Checked = true;
			this.radioButtonUnsubscribe.Name = "radioButtonUnsubscribe";
			this.radioButtonUnsubscribe.TabStop = true;
			// 
			// radioButtonSubscribe
			// 
			resources.ApplyResources(this.radioButtonSubscribe, "radioButtonSubscribe");
			this.radioButtonSubscribe.Name = "radioButtonSubscribe";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.radioButtonList);
			this.groupBox2.Controls.Add(this.radioButtonFile);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// radioButtonList
			// 
			resources.ApplyResources(this.radioButtonList, "radioButtonList");
			this.radioButtonList.Checked = true;
			this.radioButtonList.Name = "radioButtonList";
			this.radioButtonList.TabStop = true;
			// 
			// radioButtonFile
			// 
			resources.ApplyResources(this.radioButtonFile, "radioButtonFile");
			this.radioButtonFile.Name = "radioButtonFile";
			// 
			// xtraTabPage2
			// 
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			this.xtraTabPage2.Controls.Add(this.selectFileBox);
			this.xtraTabPage2.Name = "xtraTabPage2";
			// 
			// selectFileBox
			// 
			resources.ApplyResources(this.selectFileBox, "selectFileBox");
			this.selectFileBox.FileName = "";
			this.selectFileBox.Filter = "";
			this.selectFileBox.Name = "selectFileBox";
			// 
			// xtraTabPage3
			// 
			resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
			this.xtraTabPage3.Controls.Add(this.textBoxList);
			this.xtraTabPage3.Controls.Add(this.label1);
			this.xtraTabPage3.Name = "xtraTabPage3";
			// 
			// textBoxList
			// 
			resources.ApplyResources(this.textBoxList, "textBoxList");
			this.textBoxList.Name = "textBoxList";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// xtraTabPage4
			// 
			resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
			this.xtraTabPage4.Controls.Add(this.labelContactsInfo);
			this.xtraTabPage4.Controls.Add(this.progressBox);
			this.xtraTabPage4.Name = "xtraTabPage4";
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
			// SubscriptionWizard
			// 
			this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.Name = "SubscriptionWizard";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SubscriptionWizard_FormClosed);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
			this.xtraTabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			this.xtraTabPage3.ResumeLayout(false);
			this.xtraTabPage3.PerformLayout();
			this.xtraTabPage4.ResumeLayout(false);
			this.xtraTabPage4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		//------------------------------------------------------------------------------------

		public DialogResult Open()
		{
			// A fresh instance on each Open keeps a reopened wizard from reusing the addresses or
			// choices of an earlier run.
			data = new SubscriptionData();

			Go("Start");
			return this.ShowDialog();
		}

		protected override void Do(ActionType actionType)
		{
			if (tabsHelper.curTabName == "Start")
			{
				switch(actionType)
				{
					case ActionType.Open:
						labelStep.Text = ContactLists.Properties.messages.Specify_Action__Email_Addresses_Source_and_Scope;
						labelDescription.Text = "";
						buttonPrev.Enabled = false;
						buttonNext.Text = ContactLists.Properties.messages.Next;

						subscriptionScopeBox.Open();

						break;
					case ActionType.Next:
					{
                        if (radioButtonSubscribe.Checked)
                            data.Action = SubscriptionAction.Subscribe;
                        else
							data.Action = SubscriptionAction.Unsubscribe;

						data.ScopeType = subscriptionScopeBox.ScopeType;
						data.Scope = subscriptionScopeBox.Scope;

                        // For a single-list scope, the chosen list is flagged in StaticLists so it
                        // gets refreshed.
                        if (subscriptionScopeBox.ScopeType == SubscriptionScope.List)
                            StaticLists.Lists[data.Scope].needRefresh = true;

						// Only the file path sets SourceType; the typed-list path leaves the field
						// at its default value.
						if (radioButtonFile.Checked)
						{
							data.SourceType = SubscriptionSource.TextFile;

							Go("File");
						}
						else
						{
							Go("List");
						}
						break;
					}
				}

			} // Start

			else
				if (tabsHelper.curTabName == "File")
			{
				switch(actionType)
				{
					case ActionType.Open:
						labelStep.Text = ContactLists.Properties.messages.Select_Text_File;
                        labelDescription.Text = ContactLists.Properties.messages.Select_text_file_containing_email_addresses_you_d_like_to_Subscibe_Unsubscribe;
						buttonNext.Text = ContactLists.Properties.messages.Next;
						buttonPrev.Enabled = true;
						break;
					case ActionType.Next:
					{
						// A missing file shows a dialog and returns, so the wizard stays on the
						// File page.
						if (!System.IO.File.Exists(selectFileBox.FileName))
						{
							Common.Dialogs.FileNotExist(selectFileBox.FileName);
							return;
						}

						data.Source = selectFileBox.FileName;
						data.Emails = Common.EmailTools.FindEmails(TextFile.ReadFromFile(data.Source));

						Go("Progress");

						break;
					}
					case ActionType.Prev:
						Go("Start");

						break;
				}

			} // File

			else
			if (tabsHelper.curTabName == "List")
			{
				switch(actionType)
				{
					case ActionType.Open:
						labelStep.Text = ContactLists.Properties.messages.Specify_Email_Addresses;
                        labelDescription.Text = ContactLists.Properties.messages.Specify_email_addresses_you_d_like_to_Subscibe_Unsubscribe;
						buttonNext.Text = ContactLists.Properties.messages.Next;
						buttonPrev.Enabled = true;

						textBoxList.Select();

						break;
					case ActionType.Next:
					{
						// Typed text is trimmed and lowercased before addresses are extracted;
						// file content is passed to FindEmails unchanged.
						data.Source = textBoxList.Text.Trim().ToLower();
						data.Emails = Common.EmailTools.FindEmails(data.Source);

						Go("Progress");

						break;
					}
					case ActionType.Prev:
						Go("Start");

						break;
				}

			} // List

			else
			if (tabsHelper.curTabName == "Progress")
			{
				switch(actionType)
				{
					case ActionType.Open:
						labelStep.Text = ContactLists.Properties.messages.Progress;
						labelDescription.Text = "";

						buttonNext.Text = FinishText;
						// Finish stays disabled until the worker calls EnableButtonNext when it
						// ends.
						buttonNext.Enabled = false;
						buttonPrev.Enabled = false;

						try
						{
							execute = true;

							thread = new System.Threading.Thread(new System.Threading.ThreadStart(SubscribeProcess));
							thread.IsBackground = true;
							thread.Start();
						}
						catch(Exception ex)
						{
							MessageBox.Show(ex.Message);
						}

						break;
					case ActionType.Next:
						this.DialogResult = DialogResult.OK;
						Close();
						break;
					case ActionType.Prev:
						Go("Extract");
						
						break;
				}

			} // Progress
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			CloseThread();

			this.Close();
		}

		private void SubscribeProcess()
		{
			int processed = 0;

			try
			{
				progressBox.StatusTS = ContactLists.Properties.messages.Processing___;

				// The count is fixed before the loop, so the progress maximum equals the number of
				// addresses; with 3 addresses the value steps 1, 2, 3.
				int count = data.Emails.Count;
				progressBox.MaximumTS = count;
				int sum = 0;
				progressBox.ValueTS = 0;

				for (int i=0; i<count; i++)
				{
					// Cancel or close sets this flag to false, which ends the loop before the next
					// address.
					if (!execute)
						break;

					SubscriptionManager.Subscribe(Lists.cn, data, (string)data.Emails[i]);
					processed++;

					System.Windows.Forms.Application.DoEvents();

					progressBox.ValueTS = ++sum;
				}
			}
			catch(Exception ex)
			{
				// An exception ends the loop, but the completion status and the processed count
				// are still reported below, so the count shows how many finished before the
				// failure.
				ExMgr.Error(ex);
			}

			progressBox.StatusTS = ContactLists.Properties.messages.Process_is_completed;
			// This runs on the worker thread, so the label and button updates are marshalled to
			// the UI thread through Invoke.
			Invoke(new VoidStringDelegate(SetInfo), new object[] { String.Format("{0} {1}", processed, ContactLists.Properties.messages.email_addresses_have_been_processed) });
			Invoke(new VoidDelegate(EnableButtonNext));

			Tools.GarbageCollect();
		}

		private void SetInfo(string text)
		{
			labelContactsInfo.Text = text;
		}

		private void EnableButtonNext()
		{
			buttonNext.Enabled = true;
		}

		private void SubscriptionWizard_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			CloseThread();
		}

		private void CloseThread()
		{
			try
			{
				// The worker is aborted only if it was started and not already stopped. Resetting
				// execute afterwards means a second call, such as Cancel followed by FormClosed,
				// does nothing.
				if (execute && thread != null)
				{
					thread.Abort();
					execute = false;
				}
			}
			catch(Exception ex)
			{
				ExMgr.Alert(ex);
			}
		}
	}

	/// <summary>
	/// Carries the wizard's choices and the extracted addresses from the pages to
	/// SubscriptionManager.Subscribe.
	/// </summary>
	public class SubscriptionData
	{
		public SubscriptionAction Action;
		public SubscriptionScope ScopeType;
		public string Scope;
		public SubscriptionSource SourceType;
		public string Source;
		public System.Collections.ArrayList Emails;
	}

	public class SubscriptionManager
	{
		/// <summary>
		/// Builds one UPDATE per address. AllLists matches the email in every row, while List also
		/// matches ListName. The bool is formatted by string.Format as True or False. Errors from
		/// Execute are reported through ExMgr.Alert and swallowed, so the caller's loop goes on to
		/// the next address.
		/// </summary>
		public static void Subscribe(ADODB.ConnectionClass cn, SubscriptionData data, string email)
		{
			bool subscribe = (data.Action == SubscriptionAction.Subscribe);
			string sql = "";

			if (data.ScopeType == SubscriptionScope.AllLists)
				sql = string.Format("UPDATE Addresses SET SubscriptionStatus = {0} WHERE Email = '{1}'", subscribe, Quote(email));
			else
				if (data.ScopeType == SubscriptionScope.List)
				{
					sql = string.Format("UPDATE Addresses SET SubscriptionStatus = {0} WHERE (Email = '{1}' and ListName = '{2}')", subscribe, Quote(email), Quote(data.Scope));
				}

			try
			{
				object recordsAffected;
				cn.Execute(sql, out recordsAffected, -1);
			}
			catch(Exception Ex)
			{
				ExMgr.Alert(Ex);
			}
		}

		private static string Quote(string value)
		{
			if (value == null)
				return "";

			return value.Replace("'", "''");
		}
	}
}
