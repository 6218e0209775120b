/*
 * Walks the user through picking a database, a table in it, the column that holds email addresses,
 * and a subscription action and scope. It then reads every row of that table on a background
 * thread and updates the matching addresses in the contact-list store. Do is the single step
 * dispatcher: the current tab name and the action (Open, Next or Prev) select a branch, and
 * base.Go moves between tabs by name. The database, tableName and fieldName fields are filled by
 * earlier steps and read by later ones, so the steps must run in order. UnsubscribeFunc calls
 * Unsubscribe once per row, and Cancel aborts that thread once it has been started.
 */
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
using Common;
using ADODB;
namespace Responder
{
	public class SubscriptionWizard : WizardBase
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
		/// <summary>
		/// Set when Next is pressed on the Database step, by looking up the selected list item's
		/// text in m.Databases. The Table and EmailField steps and the worker all read it
		/// afterwards.
		/// </summary>
		public Database database;
		/// <summary>
		/// Null until a table is chosen on the Table step, and Next refuses to advance while it is
		/// null.
		/// </summary>
		private string tableName;
		private string fieldName;
		/// <summary>
		/// Set to true just before the worker thread starts, so Cancel aborts only a thread that
		/// exists.
		/// </summary>
		private bool execute;
		private Thread thread;
		public SubscriptionWizard()
		{
			InitializeComponent();
			// Built after InitializeComponent because it needs the base tab control and panel to
			// exist.
			tabsHelper = new TabsHelper(this, base.xtraTabControl, panel);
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
		/// True means subscribe and false means unsubscribe. Unsubscribe is checked in the
		/// designer, so the default is false.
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
		/// <summary>
		/// Positions the wizard on its first step before it is shown modally, and returns the
		/// result that the Finish button sets to OK.
		/// </summary>
		public DialogResult Open()
		{
			base.Go("Database");
			return base.ShowDialog();
		}
		protected override void Do(WizardBase.ActionType actionType)
		{
			int selectedIndex;
			string databaseName;
			int column;
			if (this.tabsHelper.curTabName == "Database") {
				switch (actionType) {
				case ActionType.Open:
					this.labelStep.Text = DatabasesBox.WizardStepName;
					this.labelDescription.Text = DatabasesBox.WizardStepDescription;
					this.buttonPrev.Enabled = false;
					this.databasesBox.Open(m.Databases);
					break;
				case ActionType.Next:
					// With nothing selected, or a negative index, Next does nothing and the wizard
					// stays on this step without a warning.
					if (this.databasesBox.listView.SelectedIndices.Count >= 1) {
						selectedIndex = this.databasesBox.listView.SelectedIndices[0];
						if (selectedIndex >= 0) {
							databaseName = this.databasesBox.listView.Items[selectedIndex].Text;
							this.database = m.Databases[databaseName];
							base.Go("Table");
						}
					}
					break;
				}
			} else if (this.tabsHelper.curTabName == "Table") {
				switch (actionType) {
				case ActionType.Open:
					this.labelStep.Text = DatabaseExplorerBox.WizardStepName;
					this.labelDescription.Text = "";
					this.buttonPrev.Enabled = true;
					this.databaseExplorerBox.Open(this.database);
					break;
				case ActionType.Next:
					this.tableName = this.databaseExplorerBox.tablesBox.SelectedTableName;
					if (this.tableName == null) {
						Dialogs.ThreadSafeWarning(this, "Please select table");
						break;
					}
					base.Go("EmailField");
					break;
				case ActionType.Prev:
					base.Go("Database");
					break;
				}
			} else if (this.tabsHelper.curTabName == "EmailField") {
				switch (actionType) {
				case ActionType.Open:
					this.labelStep.Text = "Select field";
					this.labelDescription.Text = "Select field from data table, which contains the list of email addresses.";
					this.buttonPrev.Enabled = true;
					this.tableBox.Open(this.database, this.tableName);
					this.comboBoxFields.Items.Clear();
					// Lists every column of the loaded table and preselects the one named "Email".
					// For columns ID, Name and Email, index 2 is selected. If several columns
					// match, the last one wins; if none does, nothing is selected and Next warns.
					column = 0;
					while (column < this.tableBox.dt.Columns.Count) {
						this.comboBoxFields.Items.Add(this.tableBox.dt.Columns[column]);
						if (this.comboBoxFields.Items[column].ToString() == "Email") {
							this.comboBoxFields.SelectedIndex = column;
						}
						column++;
					}
					break;
				case ActionType.Next:
					if (this.comboBoxFields.SelectedItem == null) {
						Dialogs.ThreadSafeWarning(this, "Please select field, which contains the list of email addresses!");
						break;
					}
					// The item is a DataColumn, so ToString yields its column name, which the
					// worker later uses to index the recordset fields.
					this.fieldName = this.comboBoxFields.SelectedItem.ToString();
					base.Go("Unsubscription");
					break;
				case ActionType.Prev:
					base.Go("Table");
					break;
				}
			} else if (this.tabsHelper.curTabName == "Unsubscription") {
				switch (actionType) {
				case ActionType.Open:
					this.labelStep.Text = "Select unsubscribtion type";
					this.labelDescription.Text = "Please set unsubscribtion type of email addresses.";
					this.buttonPrev.Enabled = true;
					this.subscriptionFromBox.Open();
					break;
				case ActionType.Next:
					base.Go("Progress");
					break;
				case ActionType.Prev:
					base.Go("EmailField");
					break;
				}
			} else if (this.tabsHelper.curTabName == "Progress") {
				switch (actionType) {
				case ActionType.Open:
					this.labelStep.Text = "Unsubscription";
					this.labelDescription.Text = "";
					this.buttonNext.Text = WizardBase.FinishText;
					// Prev and Finish stay disabled while the worker runs, and the worker
					// re-enables Finish when it is done.
					this.buttonNext.Enabled = false;
					this.buttonPrev.Enabled = false;
					this.execute = true;
					this.thread = new Thread(new ThreadStart(this.UnsubscribeFunc));
					this.thread.Name = "Unsubscribe (subscribe) emails";
					// A background thread does not keep the process alive if the form goes away
					// while rows are still being processed.
					this.thread.IsBackground = true;
					this.thread.Start();
					break;
				case ActionType.Next:
					// Reached only after the worker has enabled the Finish button.
					base.DialogResult = DialogResult.OK;
					base.Close();
					break;
				}
			}
		}
		/// <summary>
		/// Runs on the worker thread, so progress is reported through the thread-safe TS properties
		/// rather than the controls directly.
		/// </summary>
		public void UnsubscribeFunc()
		{
			if (this.SubscriptionStatus) {
				this.progressBox.StatusTS = "Subscribe...";
			} else {
				this.progressBox.StatusTS = "Unsubscribe...";
			}
			int valueTS = this.progressBox.ValueTS = 0;
			ADODB.RecordsetClass table = null;
			try {
				table = new ADODB.RecordsetClass();
				// The name is wrapped in brackets so that table names containing spaces still
				// parse. A keyset cursor is used so that RecordCount below gives the row count.
				table.Open("[" + this.tableName + "]", this.database.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, -1);
				// The recordset must be open. An empty table skips the loop, so the
				// bar keeps its designer maximum of 100 at value 0 and the status still reports
				// completion.
				if (table.State == (int)ADODB.ObjectStateEnum.adStateOpen && !table.EOF && !table.BOF) {
					// The bar's maximum becomes the row count, and each processed row adds one.
					// For three rows the value goes 1, 2, 3 out of 3.
					this.progressBox.MaximumTS = table.RecordCount;
					while (!table.EOF) {
						// The email column value of the current row is passed through ToString.
						// The action and the scope are re-read from the form for every row.
						this.Unsubscribe(table.Fields[this.fieldName].Value.ToString(), this.SubscriptionStatus, this.subscriptionFromBox.UnsubscriptionType, this.subscriptionFromBox.UnsubscriptionValue);
						this.progressBox.ValueTS = ++valueTS;
						table.MoveNext();
					}
				}
			} catch (Exception ex) {
				ExMgr.Alert(ex);
			} finally {
				// Closes the recordset whether the loop finished or threw.
				Tools.Close(table);
			}
			if (this.SubscriptionStatus) {
				this.progressBox.StatusTS = "Subscribe completed";
			} else {
				this.progressBox.StatusTS = "Unsubscribe completed";
			}
			// Finish is enabled even after an exception, once the alert has been shown, on the
			// form's thread.
			base.Invoke(new MethodInvoker(delegate { this.buttonNext.Enabled = true; }));
		}
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal. For example,
		/// O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value.Replace("'", "''");
		}
		/// <summary>
		/// Builds and runs SQL text against ContactLists.Lists.cn for one address. Global touches
		/// every row with that email, Lists only rows in the named list, and Campaign every list
		/// used by campaigns with that name. It returns false if any step throws.
		/// </summary>
		public bool Unsubscribe(string address, bool status, SubscriptionFromBox.UnsubscriptionTypeEnum unsubscriptionType, string campaignOrListName)
		{
			switch (unsubscriptionType) {
			case SubscriptionFromBox.UnsubscriptionTypeEnum.Global:
				try {
					ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
					object[] update = new object[5];
					update[0] = "UPDATE Addresses SET SubscriptionStatus = ";
					// A bool concatenated into the string becomes the text True or False.
					update[1] = status;
					update[2] = " WHERE Email = '";
					update[3] = EscapeSql(address.Trim());
					update[4] = "'";
					rs.Open(string.Concat(update), ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					return true;
				} catch (Exception) {
					return false;
				}
			case SubscriptionFromBox.UnsubscriptionTypeEnum.Lists:
				try {
					ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
					// Same update as Global but narrowed to one list. The address and the list
					// name are both trimmed before escaping.
					string update = "UPDATE Addresses SET SubscriptionStatus = " + status;
					update = string.Concat(new string[]
					{
						update,
						" WHERE Email = '",
						EscapeSql(address.Trim()),
						"' and ListName = '",
						EscapeSql(campaignOrListName.Trim()),
						"'"
					});
					rs.Open(update, ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					return true;
				} catch (Exception) {
					return false;
				}
			case SubscriptionFromBox.UnsubscriptionTypeEnum.Campaign:
				ADODB.RecordsetClass campaigns = null;
				ADODB.RecordsetClass addresses = null;
				try {
					ADODB.RecordsetClass rs = new ADODB.RecordsetClass();
					campaigns = new ADODB.RecordsetClass();
					campaigns.Open("SELECT * FROM Campaigns", ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
					addresses = new ADODB.RecordsetClass();
					// With no campaigns at all, nothing is updated and the call reports false.
					if (campaigns.EOF) {
						return false;
					}
					campaigns.MoveFirst();
					while (!campaigns.EOF) {
						// The field value is compared with the trimmed name as an exact,
						// case-sensitive match. Several campaigns with the same name are each
						// processed.
						if (campaigns.Fields["CampaignName"].Value.Equals(campaignOrListName.Trim())) {
							object[] update = new object[7];
							update[0] = "UPDATE Addresses SET SubscriptionStatus = ";
							update[1] = status;
							update[2] = " WHERE Email = '";
							update[3] = EscapeSql(address.Trim());
							update[4] = "' and ListName = '";
							update[5] = EscapeSql(campaigns.Fields["RecipientsList"].Value.ToString().Trim());
							update[6] = "'";
							rs.Open(string.Concat(update), ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
							string[] select = new string[]
							{
								"SELECT * FROM Addresses WHERE Email = '",
								EscapeSql(address.Trim()),
								"' and ListName = '",
								EscapeSql(campaigns.Fields["RecipientsList"].Value.ToString().Trim()),
								"'"
							};
							// The same recordset object is reused for each matching campaign,
							// which is why it is closed again after its loop.
							addresses.Open(string.Concat(select), ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
							// With no matching address there is no row to move to, and the next
							// matching campaign is processed.
							if (!addresses.EOF) {
								addresses.MoveFirst();
							}
							while (!addresses.EOF) {
								object[] insert = new object[5];
								insert[0] = "INSERT INTO Subscribtion VALUES('";
								// One Subscribtion row is inserted per matching address row,
								// holding the campaign name and that row's ID. ID must
								// be an integer for the cast.
								insert[1] = EscapeSql((string)campaigns.Fields["CampaignName"].Value);
								insert[2] = "',";
								// The ID is concatenated unquoted, as a numeric literal.
								insert[3] = (int)addresses.Fields["ID"].Value;
								insert[4] = ")";
								rs.Open(string.Concat(insert), ContactLists.Lists.cn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, 0);
								addresses.MoveNext();
							}
							// Closing here lets the next matching campaign reopen the recordset.
							addresses.Close();
						}
						campaigns.MoveNext();
					}
					campaigns.Close();
					return true;
				} catch (Exception) {
					return false;
				} finally {
					// The finally block also closes both recordsets on the early return and after
					// an exception.
					Tools.Close(addresses);
					Tools.Close(campaigns);
				}
			}
			// Reached only for a scope value that none of the three cases handles.
			return false;
		}
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Aborts the worker only once it has been started, then closes the form in both cases.
			if (this.execute) {
				this.thread.Abort();
				this.execute = false;
			}
			base.Close();
		}
	}
}
