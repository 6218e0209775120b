using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using Outlook;
using WABHelper;
using Microsoft.Win32;
using Tools = Common.Tools;
using Dialogs = Common.Dialogs;
using TabsHelper = Common.TabsHelper;
using ExMgr = Common.ExMgr;
using WABApp = Responder.Autoresponder;
using ADODB;
namespace Responder
{
	/// <summary>
	/// Five-page wizard (Database, Table, EmailField, Unsubscription, Progress) that reads e-mail
	/// addresses from one column of a chosen table and changes their subscription status in the
	/// contact store.
	/// </summary>
	public class SubscriptionWizard : global::Common.WizardBase
	{
		private global::Common.DatabasesBox databasesBox;
		private global::System.Windows.Forms.Label label1;
		private global::System.Windows.Forms.TabPage tabPageDatabase;
		private global::System.Windows.Forms.TabPage tabPageTable;
		private global::System.Windows.Forms.TabPage tabPageUnsubscription;
		private global::System.Windows.Forms.TabPage tabPageProgress;
		private global::ContactLists.ProgressBox progressBox;
		private global::Common.DatabaseExplorerBox databaseExplorerBox;
		private global::System.Windows.Forms.Label label2;
		private global::System.Windows.Forms.ComboBox comboBoxFields;
		private global::Common.TableBox tableBox;
		private global::System.Windows.Forms.TabPage tabPageEmailField;
		private global::System.Windows.Forms.GroupBox groupBox2;
		private global::System.Windows.Forms.RadioButton radioButtonUnsubscribe;
		private global::System.Windows.Forms.RadioButton radioButtonSubscribe;
		private global::Responder.SubscriptionFromBox subscriptionFromBox;
		private global::System.ComponentModel.Container components = null;
		public global::Common.Database database;
		private string tableName;
		private string fieldName;
		private bool execute;
		private global::System.Threading.Thread thread;
		public SubscriptionWizard()
		{
			InitializeComponent();
			tabsHelper = new global::Common.TabsHelper(this, base.xtraTabControl, panel);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.tabPageDatabase = new global::System.Windows.Forms.TabPage();
			this.databasesBox = new global::Common.DatabasesBox();
			this.tabPageTable = new global::System.Windows.Forms.TabPage();
			this.databaseExplorerBox = new global::Common.DatabaseExplorerBox();
			this.tabPageEmailField = new global::System.Windows.Forms.TabPage();
			this.tableBox = new global::Common.TableBox();
			this.label2 = new global::System.Windows.Forms.Label();
			this.comboBoxFields = new global::System.Windows.Forms.ComboBox();
			this.label1 = new global::System.Windows.Forms.Label();
			this.tabPageUnsubscription = new global::System.Windows.Forms.TabPage();
			this.groupBox2 = new global::System.Windows.Forms.GroupBox();
			this.radioButtonSubscribe = new global::System.Windows.Forms.RadioButton();
			this.radioButtonUnsubscribe = new global::System.Windows.Forms.RadioButton();
			this.tabPageProgress = new global::System.Windows.Forms.TabPage();
			this.progressBox = new global::ContactLists.ProgressBox();
			this.subscriptionFromBox = new global::Responder.SubscriptionFromBox();
			base.xtraTabControl.SuspendLayout();
			this.tabPageDatabase.SuspendLayout();
			this.tabPageTable.SuspendLayout();
			this.tabPageEmailField.SuspendLayout();
			this.tabPageUnsubscription.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageProgress.SuspendLayout();
			this.buttonNext.Name = "buttonNext";
			this.buttonPrev.Name = "buttonPrev";
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new global::System.EventHandler(this.buttonCancel_Click);
			this.labelStep.Name = "labelStep";
			this.panel.Name = "panel";
			this.panel.Size = new global::System.Drawing.Size(386, 199);
			base.xtraTabControl.Controls.Add(this.tabPageDatabase);
			base.xtraTabControl.Controls.Add(this.tabPageTable);
			base.xtraTabControl.Controls.Add(this.tabPageEmailField);
			base.xtraTabControl.Controls.Add(this.tabPageUnsubscription);
			base.xtraTabControl.Controls.Add(this.tabPageProgress);
			base.xtraTabControl.Name = "tabControl";
			base.xtraTabControl.Size = new global::System.Drawing.Size(386, 199);
			this.labelDescription.Name = "labelDescription";
			this.panelButtons.Location = new global::System.Drawing.Point(0, 257);
			this.panelButtons.Name = "panelButtons";
			this.tabPageDatabase.Controls.Add(this.databasesBox);
			this.tabPageDatabase.Location = new global::System.Drawing.Point(4, 22);
			this.tabPageDatabase.Name = "tabPageDatabase";
			this.tabPageDatabase.Size = new global::System.Drawing.Size(378, 173);
			this.tabPageDatabase.TabIndex = 0;
			this.tabPageDatabase.Text = "Database";
			this.databasesBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.databasesBox.Location = new global::System.Drawing.Point(0, 0);
			this.databasesBox.Name = "databasesBox";
			this.databasesBox.Size = new global::System.Drawing.Size(378, 173);
			this.databasesBox.TabIndex = 0;
			this.tabPageTable.Controls.Add(this.databaseExplorerBox);
			this.tabPageTable.Location = new global::System.Drawing.Point(4, 22);
			this.tabPageTable.Name = "tabPageTable";
			this.tabPageTable.Size = new global::System.Drawing.Size(378, 144);
			this.tabPageTable.TabIndex = 1;
			this.tabPageTable.Text = "Table";
			this.databaseExplorerBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.databaseExplorerBox.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			this.databaseExplorerBox.Location = new global::System.Drawing.Point(0, 0);
			this.databaseExplorerBox.Name = "databaseExplorerBox";
			this.databaseExplorerBox.Size = new global::System.Drawing.Size(378, 144);
			this.databaseExplorerBox.TabIndex = 0;
			this.tabPageEmailField.Controls.Add(this.tableBox);
			this.tabPageEmailField.Controls.Add(this.label2);
			this.tabPageEmailField.Controls.Add(this.comboBoxFields);
			this.tabPageEmailField.Controls.Add(this.label1);
			this.tabPageEmailField.Location = new global::System.Drawing.Point(4, 22);
			this.tabPageEmailField.Name = "tabPageEmailField";
			this.tabPageEmailField.Size = new global::System.Drawing.Size(378, 144);
			this.tabPageEmailField.TabIndex = 2;
			this.tabPageEmailField.Text = "EmailField";
			this.tableBox.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
			this.tableBox.Location = new global::System.Drawing.Point(10, 66);
			this.tableBox.Name = "tableBox";
			this.tableBox.Size = new global::System.Drawing.Size(358, 98);
			this.tableBox.TabIndex = 2;
			this.label2.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | (global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Top));
			this.label2.AutoSize = true;
			this.label2.Location = new global::System.Drawing.Point(8, 52);
			this.label2.Name = "label2";
			this.label2.Size = new global::System.Drawing.Size(28, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "Data";
			this.comboBoxFields.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFields.Location = new global::System.Drawing.Point(10, 22);
			this.comboBoxFields.Name = "comboBoxFields";
			this.comboBoxFields.Size = new global::System.Drawing.Size(178, 21);
			this.comboBoxFields.TabIndex = 0;
			this.label1.AutoSize = true;
			this.label1.Location = new global::System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new global::System.Drawing.Size(56, 17);
			this.label1.TabIndex = 1;
			this.label1.Text = "Email field";
			this.tabPageUnsubscription.Controls.Add(this.subscriptionFromBox);
			this.tabPageUnsubscription.Controls.Add(this.groupBox2);
			this.tabPageUnsubscription.Location = new global::System.Drawing.Point(4, 22);
			this.tabPageUnsubscription.Name = "tabPageUnsubscription";
			this.tabPageUnsubscription.Size = new global::System.Drawing.Size(378, 173);
			this.tabPageUnsubscription.TabIndex = 3;
			this.tabPageUnsubscription.Text = "Unsubscription";
			this.groupBox2.Controls.Add(this.radioButtonSubscribe);
			this.groupBox2.Controls.Add(this.radioButtonUnsubscribe);
			this.groupBox2.Location = new global::System.Drawing.Point(10, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new global::System.Drawing.Size(156, 64);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Action";
			this.radioButtonSubscribe.Location = new global::System.Drawing.Point(10, 40);
			this.radioButtonSubscribe.Name = "radioButtonSubscribe";
			this.radioButtonSubscribe.Size = new global::System.Drawing.Size(70, 16);
			this.radioButtonSubscribe.TabIndex = 1;
			this.radioButtonSubscribe.Text = "Subscribe";
			this.radioButtonUnsubscribe.Checked = true;
			this.radioButtonUnsubscribe.Location = new global::System.Drawing.Point(10, 18);
			this.radioButtonUnsubscribe.Name = "radioButtonUnsubscribe";
			this.radioButtonUnsubscribe.Size = new global::System.Drawing.Size(84, 16);
			this.radioButtonUnsubscribe.TabIndex = 0;
			this.radioButtonUnsubscribe.TabStop = true;
			this.radioButtonUnsubscribe.Text = "Unsubscribe";
			this.tabPageProgress.Controls.Add(this.progressBox);
			this.tabPageProgress.Location = new global::System.Drawing.Point(4, 22);
			this.tabPageProgress.Name = "tabPageProgress";
			this.tabPageProgress.Size = new global::System.Drawing.Size(378, 144);
			this.tabPageProgress.TabIndex = 4;
			this.tabPageProgress.Text = "Progress";
			this.progressBox.Font = new global::System.Drawing.Font("Tahoma", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 204);
			this.progressBox.Location = new global::System.Drawing.Point(10, 34);
			this.progressBox.Maximum = 100;
			this.progressBox.MaximumTS = 100;
			this.progressBox.Name = "progressBox";
			this.progressBox.Size = new global::System.Drawing.Size(370, 58);
			this.progressBox.TabIndex = 0;
			this.progressBox.Value = 0;
			this.progressBox.ValueTS = 0;
			this.subscriptionFromBox.Location = new global::System.Drawing.Point(10, 80);
			this.subscriptionFromBox.Name = "subscriptionFromBox";
			this.subscriptionFromBox.Size = new global::System.Drawing.Size(230, 75);
			this.subscriptionFromBox.TabIndex = 17;
			this.AutoScaleBaseSize = new global::System.Drawing.Size(5, 14);
			base.ClientSize = new global::System.Drawing.Size(386, 305);
			this.Name = "SubscriptionWizard";
			this.Text = "Subscription Wizard";
			base.xtraTabControl.ResumeLayout(false);
			this.tabPageDatabase.ResumeLayout(false);
			this.tabPageTable.ResumeLayout(false);
			this.tabPageEmailField.ResumeLayout(false);
			this.tabPageUnsubscription.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPageProgress.ResumeLayout(false);
		}
		/// <summary>
		/// True means subscribe. It is derived only from whether the Unsubscribe radio button is
		/// checked, and that button is checked by default.
		/// </summary>
		public bool SubscriptionStatus
		{
			get
			{
				if (this.radioButtonUnsubscribe.Checked) {
					return false;
				}
				return true;
			}
		}
		public global::System.Windows.Forms.DialogResult Open()
		{
			// The wizard always starts on the Database page. Go runs that page's Open action
			// before the dialog is shown.
			base.Go("Database");
			return base.ShowDialog();
		}
		protected override void Do(global::Common.WizardBase.ActionType actionType)
		{
			int selectedIndex;
			string text;
			int num;
			if (this.tabsHelper.curTabName == "Database") {
				switch (actionType) {
				case global::Common.WizardBase.ActionType.Open:
					this.labelStep.Text = global::Common.DatabasesBox.WizardStepName;
					this.labelDescription.Text = global::Common.DatabasesBox.WizardStepDescription;
					this.buttonPrev.Enabled = false;
					this.databasesBox.Open(global::Responder.m.Databases);
					break;
				case global::Common.WizardBase.ActionType.Next:
					if (this.databasesBox.listView.SelectedIndices.Count >= 1) {
						selectedIndex = this.databasesBox.listView.SelectedIndices[0];
						if (selectedIndex >= 0) {
							text = this.databasesBox.listView.Items[selectedIndex].Text;
							// The list item text is used as the key into the registered databases.
							this.database = global::Responder.m.Databases[text];
							base.Go("Table");
						}
					}
					break;
				}
			} else if (this.tabsHelper.curTabName == "Table") {
				switch (actionType) {
				case global::Common.WizardBase.ActionType.Open:
					this.labelStep.Text = global::Common.DatabaseExplorerBox.WizardStepName;
					this.labelDescription.Text = "";
					this.buttonPrev.Enabled = true;
					this.databaseExplorerBox.Open(this.database);
					break;
				case global::Common.WizardBase.ActionType.Next:
					this.tableName = this.databaseExplorerBox.tablesBox.SelectedTableName;
					// Null means no table is selected, so the wizard stays on this page.
					if (this.tableName == null) {
						global::Common.Dialogs.ThreadSafeWarning(this, "Please select table");
						break;
					}
					base.Go("EmailField");
					break;
				case global::Common.WizardBase.ActionType.Prev:
					base.Go("Database");
					break;
				}
			} else if (this.tabsHelper.curTabName == "EmailField") {
				switch (actionType) {
				case global::Common.WizardBase.ActionType.Open:
					this.labelStep.Text = "Select field";
					this.labelDescription.Text = "Select field from data table, which contains the list of email addresses.";
					this.buttonPrev.Enabled = true;
					this.tableBox.Open(this.database, this.tableName);
					this.comboBoxFields.Items.Clear();
					num = 0;
					while (num < this.tableBox.dt.Columns.Count) {
						this.comboBoxFields.Items.Add(this.tableBox.dt.Columns[num]);
						// Preselects a column named exactly Email, if there is one. Otherwise the
						// user must choose a column before Next is accepted.
						if (this.comboBoxFields.Items[num].ToString() == "Email") {
							this.comboBoxFields.SelectedIndex = num;
						}
						num++;
					}
					break;
				case global::Common.WizardBase.ActionType.Next:
					if (this.comboBoxFields.SelectedItem == null) {
						global::Common.Dialogs.ThreadSafeWarning(this, "Please select field, which contains the list of email addresses!");
						break;
					}
					this.fieldName = this.comboBoxFields.SelectedItem.ToString();
					base.Go("Unsubscription");
					break;
				case global::Common.WizardBase.ActionType.Prev:
					base.Go("Table");
					break;
				}
			} else if (this.tabsHelper.curTabName == "Unsubscription") {
				switch (actionType) {
				case global::Common.WizardBase.ActionType.Open:
					this.labelStep.Text = "Select unsubscribtion type";
					this.labelDescription.Text = "Please set unsubscribtion type of email addresses.";
					this.buttonPrev.Enabled = true;
					this.subscriptionFromBox.Open();
					break;
				case global::Common.WizardBase.ActionType.Next:
					base.Go("Progress");
					break;
				case global::Common.WizardBase.ActionType.Prev:
					base.Go("EmailField");
					break;
				}
			} else if (this.tabsHelper.curTabName == "Progress") {
				switch (actionType) {
				case global::Common.WizardBase.ActionType.Open:
					this.labelStep.Text = "Unsubscription";
					this.labelDescription.Text = "";
					this.buttonNext.Text = global::Common.WizardBase.FinishText;
					this.buttonNext.Enabled = false;
					this.buttonPrev.Enabled = false;
					// Set before the worker starts so that Cancel knows there is a thread to
					// abort.
					this.execute = true;
					// The worker is a background thread, so it does not keep the process alive
					// after the window closes. Next stays disabled until the worker re-enables it
					// as Finish.
					this.thread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(this.UnsubscribeFunc));
					this.thread.Name = "Unsubscribe (subscribe) emails";
					this.thread.IsBackground = true;
					this.thread.Start();
					break;
				case global::Common.WizardBase.ActionType.Next:
					base.DialogResult = global::System.Windows.Forms.DialogResult.OK;
					base.Close();
					break;
				}
			}
		}
		public void UnsubscribeFunc()
		{
			if (this.SubscriptionStatus) {
				this.progressBox.StatusTS = "Subscribe...";
			} else {
				this.progressBox.StatusTS = "Unsubscribe...";
			}
			// The local counter and the progress bar both start from zero and are incremented
			// together.
			int valueTS = this.progressBox.ValueTS = 0;
			ADODB.RecordsetClass recordsetClass = null;
			try {
				recordsetClass = new ADODB.RecordsetClass();
				// Brackets let table names that contain spaces open as a table. The keyset cursor
				// makes RecordCount return the real row count for the progress maximum.
				recordsetClass.Open("[" + this.tableName + "]", this.database.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, -1);
				// A State of 1 means the recordset is open. An empty table skips the loop, so the
				// bar keeps its designer maximum of 100 at value 0 and the status still reports
				// completion.
				if (recordsetClass.State == 1 && !recordsetClass.EOF && !recordsetClass.BOF) {
					this.progressBox.MaximumTS = recordsetClass.RecordCount;
					while (!recordsetClass.EOF) {
						// Each row is processed on its own. The result of Unsubscribe is ignored,
						// so a failed address neither stops the loop nor is reported, and the bar
						// still advances. A DBNull field becomes an empty address string.
						this.Unsubscribe(recordsetClass.Fields[this.fieldName].Value.ToString(), this.SubscriptionStatus, this.subscriptionFromBox.UnsubscriptionType, this.subscriptionFromBox.UnsubscriptionValue);
						this.progressBox.ValueTS = ++valueTS;
						recordsetClass.MoveNext();
					}
				}
			} catch (global::System.Exception ex) {
				global::Common.ExMgr.Alert(ex);
			} finally {
				global::Common.Tools.Close(recordsetClass);
			}
			if (this.SubscriptionStatus) {
				this.progressBox.StatusTS = "Subscribe completed";
			} else {
				this.progressBox.StatusTS = "Unsubscribe completed";
			}
			// Finish is enabled even after an exception, once the alert has been shown, on the
			// form's thread.
			base.Invoke(new global::System.Windows.Forms.MethodInvoker(delegate { this.buttonNext.Enabled = true; }));
		}
		/// <summary>
		/// Doubles single quotes so the value stays inside one quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil. Every string spliced into the statements below goes through this.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value.Replace("'", "''");
		}
		public bool Unsubscribe(string address, bool status, global::Responder.SubscriptionFromBox.UnsubscriptionTypeEnum unsubscriptionType, string CampaignOrListName)
		{
			switch (unsubscriptionType) {
			case global::Responder.SubscriptionFromBox.UnsubscriptionTypeEnum.Global:
				try {
					ADODB.RecordsetClass recordsetClass = new ADODB.RecordsetClass();
					object[] array = new object[5];
					array[0] = "UPDATE Addresses SET SubscriptionStatus = ";
					// A bool concatenates as True or False, so that text is what lands in the
					// UPDATE statement.
					array[1] = status;
					array[2] = " WHERE Email = '";
					array[3] = EscapeSql(address.Trim());
					array[4] = "'";
					recordsetClass.Open(string.Concat(array), global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					return true;
				} catch (global::System.Exception) {
					return false;
				}
			case global::Responder.SubscriptionFromBox.UnsubscriptionTypeEnum.Lists:
				try {
					ADODB.RecordsetClass recordsetClass = new ADODB.RecordsetClass();
					string text = "UPDATE Addresses SET SubscriptionStatus = " + status;
					text = string.Concat(new string[]
					{
						text,
						" WHERE Email = '",
						EscapeSql(address.Trim()),
						"' and ListName = '",
						EscapeSql(CampaignOrListName.Trim()),
						"'"
					});
					recordsetClass.Open(text, global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					return true;
				} catch (global::System.Exception) {
					return false;
				}
			case global::Responder.SubscriptionFromBox.UnsubscriptionTypeEnum.Campaign:
				ADODB.RecordsetClass recordsetClass2 = null;
				ADODB.RecordsetClass recordsetClass3 = null;
				try {
					ADODB.RecordsetClass recordsetClass = new ADODB.RecordsetClass();
					recordsetClass2 = new ADODB.RecordsetClass();
					// Campaigns are matched by name here in code rather than in SQL, so every row
					// with that name is processed, each against its own RecipientsList.
					recordsetClass2.Open("SELECT * FROM Campaigns", global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					recordsetClass3 = new ADODB.RecordsetClass();
					if (recordsetClass2.EOF) {
						return false;
					}
					recordsetClass2.MoveFirst();
					while (!recordsetClass2.EOF) {
						// The comparison is an exact, case-sensitive match of the stored value
						// against the trimmed name. Only the argument is trimmed.
						if (recordsetClass2.Fields["CampaignName"].Value.Equals(CampaignOrListName.Trim())) {
							object[] array2 = new object[7];
							array2[0] = "UPDATE Addresses SET SubscriptionStatus = ";
							array2[1] = status;
							array2[2] = " WHERE Email = '";
							array2[3] = EscapeSql(address.Trim());
							array2[4] = "' and ListName = '";
							array2[5] = EscapeSql(recordsetClass2.Fields["RecipientsList"].Value.ToString().Trim());
							array2[6] = "'";
							recordsetClass.Open(string.Concat(array2), global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
							string[] value = new string[]
							{
								"SELECT * FROM Addresses WHERE Email = '",
								EscapeSql(address.Trim()),
								"' and ListName = '",
								EscapeSql(recordsetClass2.Fields["RecipientsList"].Value.ToString().Trim()),
								"'"
							};
							recordsetClass3.Open(string.Concat(value), global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
							// With no matching address there is no row to move to, and the next
							// matching campaign is processed.
							if (!recordsetClass3.EOF) {
								recordsetClass3.MoveFirst();
							}
							while (!recordsetClass3.EOF) {
								object[] array3 = new object[5];
								array3[0] = "INSERT INTO Subscribtion VALUES('";
								// One Subscribtion row is inserted per matching address row,
								// holding the campaign name and that row's ID. ID must
								// be an integer for the cast.
								array3[1] = EscapeSql((string)recordsetClass2.Fields["CampaignName"].Value);
								array3[2] = "',";
								array3[3] = (int)recordsetClass3.Fields["ID"].Value;
								array3[4] = ")";
								recordsetClass.Open(string.Concat(array3), global::ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
								recordsetClass3.MoveNext();
							}
							recordsetClass3.Close();
						}
						recordsetClass2.MoveNext();
					}
					recordsetClass2.Close();
					return true;
				} catch (global::System.Exception) {
					return false;
				} finally {
					global::Common.Tools.Close(recordsetClass3);
					global::Common.Tools.Close(recordsetClass2);
				}
			}
			return false;
		}
		private void buttonCancel_Click(object sender, global::System.EventArgs e)
		{
			// The execute flag is never cleared when the run finishes, so Cancel after completion
			// still calls Abort on the finished thread.
			if (this.execute) {
				this.thread.Abort();
				this.execute = false;
			}
			base.Close();
		}
	}
}
