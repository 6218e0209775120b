/*
 * Binds one Autoresponder to a tabbed editor that is built in code. InitializeComponent lays out
 * the pages with Place, PlaceButton and PlaceCheckBox. Bind fills every control from the model
 * while the binding flag keeps the change handlers quiet. After that, Control_Changed and
 * textBoxName_TextChanged copy edits straight back. Accounts, conditions and messages change
 * through dialogs and are saved at once. Init must run once to subscribe to tracking statistics,
 * which arrive through TrackProxy_StatisticsChanged and are moved onto the window's thread; while
 * autoresponder is null, the tab control is disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;
using Responder.TrackingService;

namespace Responder
{
	/// <summary>
	/// Edits one autoresponder, a page for each part: name, description and POP3 accounts; the
	/// opt-in conditions and what answers them; the opt-out ones (follow-up autoresponders, the
	/// only ones the engine opts out of); the reply and the follow-up series; a message's tracking
	/// statistics; advanced options and looping protection; the mail folders and contacts.
	/// An edit goes into the autoresponder at once and sets Changed; Save writes the list to disk.
	/// </summary>
	public class AutoresponderBox : UserControl
	{
		/// <summary>
		/// Set by any in-place edit and cleared by Bind; AutorespondersBox saves before switching
		/// autoresponders only when it is true.
		/// </summary>
		public bool Changed;
		public EmailMessageViewBox emailMessageViewBox;
		/// <summary>
		/// Bind(null) disposes this box and puts a new one in its place on the Mail page.
		/// </summary>
		public MailContactsBox mailContactsBox;
		/// <summary>
		/// Raised when the name is edited, so the list shows the new one.
		/// </summary>
		public event EventHandler NameChanged;

		private TabControl tabControl;
		private TabPage tabPageGeneral;
		private TabPage tabPageOptIn;
		private TabPage tabPageOptOut;
		private TabPage tabPageMessages;
		private TabPage tabPageStatistics;
		private TabPage tabPageAdvanced;
		private TabPage tabPageMail;
		private TextBox textBoxName;
		private TextBox textBoxDescription;
		private CheckedListBox checkedListBoxAccounts;
		private CheckBox checkBoxOptoutEnabled;
		// [0] opt-in, [1] opt-out
		private ListBox[] listBoxConditions = new ListBox[2];
		/// <summary>
		/// Filled by PlaceConditionsAndActions, one control per set, with the same indexes as
		/// listBoxConditions.
		/// </summary>
		private CheckBox[] checkBoxForward = new CheckBox[2];
		private TextBox[] textBoxForwardTo = new TextBox[2];
		private CheckBox[] checkBoxSendNew = new CheckBox[2];
		private TextBox[] textBoxSendNewTo = new TextBox[2];
		private ListBox listBoxMessages;
		private Button buttonAddMessage;
		private Button buttonDeleteMessage;
		private Label labelStatistics;
		private ComboBox comboBoxReport;
		private OpenStatisticsBox openStatisticsBox;
		private CheckBox checkBoxForwardAll;
		private TextBox textBoxForwardAllTo;
		private CheckBox checkBoxReturnedMessageHandling;
		private CheckBox checkBoxCannotDeliver;
		private CheckBox checkBoxSenderBlocked;
		private CheckBox checkBoxTemporaryDeliveryFail;
		private CheckBox checkBoxXLoop;
		private CheckBox checkBoxFEAXLoop;
		private CheckBox checkBoxUID;

		/// <summary>
		/// Null until Bind gets one, and again after Bind(null); Write, Conditions, Actions and the
		/// page handlers use it without checking.
		/// </summary>
		private Autoresponder autoresponder;
		// While the controls are being filled, their change events write nothing back.
		private bool binding;

		public AutoresponderBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// The order given to AddRange is the tab order; Bind later removes the Opt-out page or
		/// puts it back at index 2.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage("General");
			this.tabPageOptIn = new System.Windows.Forms.TabPage("Opt-in");
			this.tabPageOptOut = new System.Windows.Forms.TabPage("Opt-out");
			this.tabPageMessages = new System.Windows.Forms.TabPage("Messages");
			this.tabPageStatistics = new System.Windows.Forms.TabPage("Statistics");
			this.tabPageAdvanced = new System.Windows.Forms.TabPage("Advanced");
			this.tabPageMail = new System.Windows.Forms.TabPage("Mail and contacts");
			this.emailMessageViewBox = new Responder.EmailMessageViewBox();
			this.mailContactsBox = new Responder.MailContactsBox();
			this.openStatisticsBox = new Responder.OpenStatisticsBox();
			this.SuspendLayout();
			// 
			// tabPageGeneral
			// 
			Place(tabPageGeneral, new Label(), "Name:", 8, 11, 90, 16);
			this.textBoxName = Place(tabPageGeneral, new TextBox(), "", 100, 8, 268, 21);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			Place(tabPageGeneral, new Label(), "Description:", 8, 38, 90, 16);
			this.textBoxDescription = Place(tabPageGeneral, new TextBox(), "", 100, 35, 268, 48);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.TextChanged += new System.EventHandler(this.Control_Changed);
			Place(tabPageGeneral, new Label(), "POP3 accounts the mail is loaded from:", 8, 94, 360, 16);
			this.checkedListBoxAccounts = Place(tabPageGeneral, new CheckedListBox(), "", 8, 112, 360, 96);
			this.checkedListBoxAccounts.Name = "checkedListBoxAccounts";
			this.checkedListBoxAccounts.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxAccounts_ItemCheck);
			PlaceButton(tabPageGeneral, "Add...", 376, 112, this.buttonAddAccount_Click);
			PlaceButton(tabPageGeneral, "Edit...", 376, 139, this.buttonEditAccount_Click);
			PlaceButton(tabPageGeneral, "Remove", 376, 166, this.buttonRemoveAccount_Click);
			PlaceButton(tabPageGeneral, "Copy...", 376, 193, this.buttonCopyAccounts_Click);
			// 
			// tabPageOptIn, tabPageOptOut
			// 
			PlaceConditionsAndActions(tabPageOptIn, 0, 8, "Mail that meets any of these conditions is answered:");
			this.checkBoxOptoutEnabled = Place(tabPageOptOut, new CheckBox(), "Opt out the senders of mail that meets any of these conditions:", 8, 6, 440, 20);
			this.checkBoxOptoutEnabled.Name = "checkBoxOptoutEnabled";
			this.checkBoxOptoutEnabled.CheckedChanged += new System.EventHandler(this.Control_Changed);
			PlaceConditionsAndActions(tabPageOptOut, 1, 14, "");
			// 
			// tabPageMessages
			// 
			this.listBoxMessages = Place(tabPageMessages, new ListBox(), "", 8, 8, 360, 82);
			this.listBoxMessages.Name = "listBoxMessages";
			this.listBoxMessages.SelectedIndexChanged += new System.EventHandler(this.listBoxMessages_SelectedIndexChanged);
			PlaceButton(tabPageMessages, "Edit...", 376, 8, this.buttonEditMessage_Click);
			this.buttonAddMessage = PlaceButton(tabPageMessages, "Add...", 376, 35, this.buttonAddMessage_Click);
			this.buttonDeleteMessage = PlaceButton(tabPageMessages, "Delete", 376, 62, this.buttonDeleteMessage_Click);
			Place(tabPageMessages, this.emailMessageViewBox, "", 8, 98, 440, 200);
			this.emailMessageViewBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// 
			// tabPageStatistics
			// 
			this.labelStatistics = Place(tabPageStatistics, new Label(), "", 8, 11, 360, 16);
			this.labelStatistics.Name = "labelStatistics";
			PlaceButton(tabPageStatistics, "Refresh", 376, 8, this.buttonRefreshStatistics_Click);
			this.comboBoxReport = Place(tabPageStatistics, new ComboBox(), "", 8, 36, 360, 21);
			this.comboBoxReport.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxReport.Name = "comboBoxReport";
			this.comboBoxReport.SelectedIndexChanged += new System.EventHandler(this.comboBoxReport_SelectedIndexChanged);
			PlaceButton(tabPageStatistics, "Unsubscribes...", 376, 35, this.buttonUnsubscribes_Click).Width = 90;
			Place(tabPageStatistics, this.openStatisticsBox, "", 8, 64, 440, 234);
			this.openStatisticsBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// 
			// tabPageAdvanced
			// 
			this.checkBoxForwardAll = PlaceCheckBox(tabPageAdvanced, "Forward the mail no condition applies to, to:", 8);
			this.checkBoxForwardAll.Width = 270;
			this.textBoxForwardAllTo = Place(tabPageAdvanced, new TextBox(), "", 280, 8, 168, 21);
			this.textBoxForwardAllTo.TextChanged += new System.EventHandler(this.Control_Changed);
			this.checkBoxReturnedMessageHandling = PlaceCheckBox(tabPageAdvanced, "File returned mail (bounces) in Bounce, unanswered", 34);
			this.checkBoxCannotDeliver = PlaceCheckBox(tabPageAdvanced, "Returned mail: cannot deliver", 60);
			this.checkBoxSenderBlocked = PlaceCheckBox(tabPageAdvanced, "Returned mail: sender blocked", 86);
			this.checkBoxTemporaryDeliveryFail = PlaceCheckBox(tabPageAdvanced, "Returned mail: temporary delivery failure", 112);
			Place(tabPageAdvanced, new Label(), "Looping protection:", 8, 144, 270, 16);
			this.checkBoxXLoop = PlaceCheckBox(tabPageAdvanced, "Mark replies with X-Loop and leave marked mail unanswered", 164);
			this.checkBoxFEAXLoop = PlaceCheckBox(tabPageAdvanced, "The same with this program's own loop header", 190);
			this.checkBoxUID = PlaceCheckBox(tabPageAdvanced, "Check the message UID", 216);
			// 
			// tabPageMail
			// 
			this.mailContactsBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPageMail.Controls.Add(this.mailContactsBox);
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange(new Control[] { tabPageGeneral, tabPageOptIn, tabPageOptOut, tabPageMessages, tabPageStatistics, tabPageAdvanced, tabPageMail });
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// AutoresponderBox
			// 
			this.Controls.Add(this.tabControl);
			this.Name = "AutoresponderBox";
			this.Size = new System.Drawing.Size(470, 360);
			this.ResumeLayout(false);
		}
		#endregion

		#region Layout
		/// <summary>
		/// Returns the control with its own type, so callers can keep it in a typed field or set
		/// more on it.
		/// </summary>
		private static T Place<T>(Control parent, T control, string text, int x, int y, int width, int height) where T : Control
		{
			control.Text = text;
			control.Bounds = new Rectangle(x, y, width, height);
			parent.Controls.Add(control);
			return control;
		}

		private static Button PlaceButton(Control parent, string text, int x, int y, EventHandler click)
		{
			Button button = Place(parent, new Button(), text, x, y, 75, 23);
			// Built from the page text and the button text, e.g. page "Opt-in" and "Add..." give
			// "buttonOptinAdd".
			button.Name = "button" + parent.Text.Replace("-", "") + text.Replace(".", "");
			button.Click += click;
			return button;
		}

		private CheckBox PlaceCheckBox(Control parent, string text, int y)
		{
			CheckBox checkBox = Place(parent, new CheckBox(), text, 8, y, 440, 20);
			// Every check box made here writes back through Control_Changed, so a new one also
			// needs a line in Bind and in Write.
			checkBox.CheckedChanged += new System.EventHandler(this.Control_Changed);
			return checkBox;
		}

		/// <summary>
		/// The conditions, then what answers them: forward the mail, send a new message. The
		/// buttons carry the index of the set (0 opt-in, 1 opt-out) in their Tag.
		/// </summary>
		private void PlaceConditionsAndActions(TabPage page, int i, int top, string text)
		{
			// On the opt-out page the text is empty, since checkBoxOptoutEnabled above it carries
			// the heading.
			Place(page, new Label(), text, 8, top, 360, 16);
			listBoxConditions[i] = Place(page, new ListBox(), "", 8, top + 18, 360, 82);
			listBoxConditions[i].Name = "listBoxConditions" + i;
			// The condition and action handlers cast this Tag back to int to pick the set, so it
			// must stay 0 or 1.
			PlaceButton(page, "Add...", 376, top + 18, this.buttonAddCondition_Click).Tag = i;
			PlaceButton(page, "Edit...", 376, top + 45, this.buttonEditCondition_Click).Tag = i;
			PlaceButton(page, "Remove", 376, top + 72, this.buttonRemoveCondition_Click).Tag = i;
			checkBoxForward[i] = PlaceCheckBox(page, "Forward the mail to:", top + 110);
			checkBoxForward[i].Width = 170;
			textBoxForwardTo[i] = Place(page, new TextBox(), "", 180, top + 110, 188, 21);
			textBoxForwardTo[i].TextChanged += new System.EventHandler(this.Control_Changed);
			PlaceButton(page, "Options...", 376, top + 109, this.buttonForwardOptions_Click).Tag = i;
			checkBoxSendNew[i] = PlaceCheckBox(page, "Send a new message to:", top + 138);
			checkBoxSendNew[i].Width = 170;
			textBoxSendNewTo[i] = Place(page, new TextBox(), "", 180, top + 138, 188, 21);
			textBoxSendNewTo[i].TextChanged += new System.EventHandler(this.Control_Changed);
			PlaceButton(page, "Message...", 376, top + 137, this.buttonNewMessage_Click).Tag = i;
		}
		#endregion

		#region Binding
		/// <summary>
		/// Each of the two boxes shows the tracking statistics of its own messages as they arrive.
		/// </summary>
		public void Init()
		{
			// Each call adds another handler, so Init should run once per box.
			TrackProxy.StatisticsChanged += new TrackProxy.DelegateTrackStatisticsChange(TrackProxy_StatisticsChanged);
			// Stays disabled until Bind gets an autoresponder.
			tabControl.Enabled = false;
		}

		/// <summary>
		/// Shows autoresponder; with none, the pages are disabled and the mail folders show nothing.
		/// </summary>
		public void Bind(Autoresponder autoresponder)
		{
			this.autoresponder = autoresponder;
			tabControl.Enabled = autoresponder != null;
			if (autoresponder == null)
			{
				// A fresh box holds no autoresponder, so a refresh after a run reads nothing.
				mailContactsBox.Dispose();
				mailContactsBox = new MailContactsBox();
				mailContactsBox.Dock = DockStyle.Fill;
				tabPageMail.Controls.Add(mailContactsBox);
				return;
			}
			// Mutes Control_Changed, textBoxName_TextChanged and the accounts' ItemCheck while the
			// controls take the model's values.
			binding = true;
			try
			{
				// Only a follow-up autoresponder gets the Opt-out page and the buttons to add or
				// delete messages; for a simple one, the page is taken out of the tab control
				// rather than hidden.
				bool followup = autoresponder.Type == AutoresponderType.Followup;
				if (!followup)
					tabControl.TabPages.Remove(tabPageOptOut);
				else if (!tabControl.TabPages.Contains(tabPageOptOut))
					tabControl.TabPages.Insert(2, tabPageOptOut);
				buttonAddMessage.Visible = buttonDeleteMessage.Visible = followup;

				textBoxName.Text = autoresponder.Name;
				textBoxDescription.Text = autoresponder.Description;
				checkBoxOptoutEnabled.Checked = autoresponder.OptoutEnabled;
				// Both sets are filled even when the Opt-out page is absent, because Write always
				// copies both back.
				for (int i = 0; i < 2; i++)
				{
					checkBoxForward[i].Checked = Actions(i).Forward;
					textBoxForwardTo[i].Text = Actions(i).ForwardTo;
					checkBoxSendNew[i].Checked = Actions(i).SendNew;
					textBoxSendNewTo[i].Text = Actions(i).SendNewTo;
					FillConditions(i);
				}
				AdvancedOptions options = autoresponder.AdvancedOptions;
				checkBoxForwardAll.Checked = options.ForwardAllUnprocessedMessages;
				textBoxForwardAllTo.Text = options.ForwardAllUnprocessedMessagesTo;
				checkBoxReturnedMessageHandling.Checked = options.ReturnedMessageHandling;
				checkBoxCannotDeliver.Checked = options.CannotDeliver;
				checkBoxSenderBlocked.Checked = options.SenderBlocked;
				checkBoxTemporaryDeliveryFail.Checked = options.TemporaryDeliveryFail;
				checkBoxXLoop.Checked = autoresponder.LoopingProtection.XLoop;
				checkBoxFEAXLoop.Checked = autoresponder.LoopingProtection.FEAXLoop;
				checkBoxUID.Checked = autoresponder.LoopingProtection.UID;
				FillAccounts();
				// Selects the reply, which shows it in emailMessageViewBox through the list's
				// SelectedIndexChanged.
				FillMessages(0);
				mailContactsBox.Bind(autoresponder);
				// An open Statistics page shows this autoresponder's message, not the one shown before.
				tabControl_SelectedIndexChanged(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				// The exception goes to ExMgr.Alert; binding is still cleared below, and
				// autoresponder stays set with the controls partly filled.
				ExMgr.Alert(ex);
			}
			binding = false;
			// Filling the controls is not an edit, so the owner finds nothing to save.
			Changed = false;
		}

		/// <summary>
		/// Called by the tool bar's Edit button: the name is shown selected, ready to be typed
		/// over.
		/// </summary>
		public void EditName()
		{
			tabControl.SelectedTab = tabPageGeneral;
			textBoxName.Focus();
			textBoxName.SelectAll();
		}

		/// <summary>
		/// Writes the autoresponder list, with every change made here, to its file.
		/// </summary>
		public void Save()
		{
			// Does nothing while no autoresponder is bound.
			if (autoresponder != null)
				autoresponder.Autoresponders.Serialize();
		}

		/// <summary>
		/// Copies what the pages show into the autoresponder.
		/// </summary>
		private void Write()
		{
			// Name is not copied here; textBoxName_TextChanged writes it and raises NameChanged.
			autoresponder.Description = textBoxDescription.Text;
			autoresponder.OptoutEnabled = checkBoxOptoutEnabled.Checked;
			for (int i = 0; i < 2; i++)
			{
				Actions(i).Forward = checkBoxForward[i].Checked;
				Actions(i).ForwardTo = textBoxForwardTo[i].Text;
				Actions(i).SendNew = checkBoxSendNew[i].Checked;
				Actions(i).SendNewTo = textBoxSendNewTo[i].Text;
			}
			AdvancedOptions options = autoresponder.AdvancedOptions;
			options.ForwardAllUnprocessedMessages = checkBoxForwardAll.Checked;
			options.ForwardAllUnprocessedMessagesTo = textBoxForwardAllTo.Text;
			options.ReturnedMessageHandling = checkBoxReturnedMessageHandling.Checked;
			options.CannotDeliver = checkBoxCannotDeliver.Checked;
			options.SenderBlocked = checkBoxSenderBlocked.Checked;
			options.TemporaryDeliveryFail = checkBoxTemporaryDeliveryFail.Checked;
			autoresponder.LoopingProtection.XLoop = checkBoxXLoop.Checked;
			autoresponder.LoopingProtection.FEAXLoop = checkBoxFEAXLoop.Checked;
			autoresponder.LoopingProtection.UID = checkBoxUID.Checked;
		}

		/// <summary>
		/// 0 picks the opt-in set; any other index picks the opt-out one.
		/// </summary>
		private Conditions Conditions(int i)
		{
			return i == 0 ? autoresponder.OptInConditions : autoresponder.OptoutConditions;
		}

		/// <summary>
		/// Uses the same index rule as Conditions.
		/// </summary>
		private ResponseActions Actions(int i)
		{
			return i == 0 ? autoresponder.OptInResponseActions : autoresponder.OptOutResponseActions;
		}

		/// <summary>
		/// Lists each account as Name (Host:Port) with its Checked state, in the order of Accounts,
		/// so list indexes match Accounts indexes.
		/// </summary>
		private void FillAccounts()
		{
			binding = true;
			checkedListBoxAccounts.Items.Clear();
			for (int i = 0; i < autoresponder.Accounts.Count; i++)
			{
				Account account = autoresponder.Accounts[i];
				checkedListBoxAccounts.Items.Add(string.Format("{0} ({1}:{2})", account.Name, account.Host, account.Port), account.Checked);
			}
			binding = false;
		}

		/// <summary>
		/// Each line reads field contains "word", in the set's order, so Edit and Remove can use
		/// the list index as the set index.
		/// </summary>
		private void FillConditions(int i)
		{
			listBoxConditions[i].Items.Clear();
			foreach (Condition condition in Conditions(i))
				listBoxConditions[i].Items.Add(string.Format("{0} contains \"{1}\"", condition.field, condition.word));
		}

		/// <summary>
		/// The reply first, then the follow-up series, each due its interval after the one before.
		/// </summary>
		private void FillMessages(int selected)
		{
			listBoxMessages.Items.Clear();
			for (int i = 0; i < autoresponder.Messages.Count; i++)
			{
				AutoresponderMessage message = autoresponder.Messages[i];
				// Index 0 is always labelled as the reply; a later one shows only its interval's
				// Days and Hours, e.g. "Follow-up 1, after 1 d 6 h: " then the subject.
				listBoxMessages.Items.Add(i == 0 ? "Reply: " + message.Message.Subject
					: string.Format("Follow-up {0}, after {1} d {2} h: {3}", i, message.SchedulerTask.TimeInterval.Days, message.SchedulerTask.TimeInterval.Hours, message.Message.Subject));
			}
			// Clamps to the last item, e.g. selected 3 with 2 messages selects 1; with no
			// messages, -1 clears the selection.
			listBoxMessages.SelectedIndex = Math.Min(selected, listBoxMessages.Items.Count - 1);
		}

		private AutoresponderMessage SelectedMessage
		{
			// With nothing selected, it falls back to the reply at index 0, so Messages must hold
			// at least one entry.
			get { return autoresponder.Messages[Math.Max(listBoxMessages.SelectedIndex, 0)]; }
		}

		/// <summary>
		/// Shows the counts last stored on the message; TrackProxy_StatisticsChanged stores fresh
		/// ones.
		/// </summary>
		private void ShowCounts()
		{
			AutoresponderMessage message = SelectedMessage;
			labelStatistics.Text = string.Format("Opens: {0}   Clicks: {1}   Unsubscribes: {2}", message.OpenCount, message.ClickCount, message.UnsubscribeCount);
		}

		/// <summary>
		/// The reports offered: the opens, and the clicks on each tracked link of the message.
		/// </summary>
		private void ShowReports()
		{
			AutoresponderMessage message = SelectedMessage;
			comboBoxReport.Items.Clear();
			comboBoxReport.Items.Add("Opens");
			foreach (TrackLinkCall call in message.TrackLinkCalls)
				comboBoxReport.Items.Add(call.Link);
			// Opens is always item 0, which comboBoxReport_SelectedIndexChanged turns into the
			// link ""; selecting it here shows that report.
			comboBoxReport.SelectedIndex = 0;
		}
		#endregion

		#region Events processing
		/// <summary>
		/// Any edit on a page copies every control back through Write, not just the one changed.
		/// </summary>
		private void Control_Changed(object sender, EventArgs e)
		{
			if (binding || autoresponder == null) return;
			Write();
			Changed = true;
		}

		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			if (binding || autoresponder == null) return;
			autoresponder.Name = textBoxName.Text;
			Changed = true;
			if (NameChanged != null)
				NameChanged(this, EventArgs.Empty);
		}

		private void checkedListBoxAccounts_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (binding) return;
			// e.NewValue is the state being set; while this runs, the list still holds the old
			// one.
			autoresponder.Accounts[e.Index].Checked = e.NewValue == CheckState.Checked;
			Changed = true;
		}

		private void buttonAddAccount_Click(object sender, EventArgs e)
		{
			// Open gets the account list itself; on OK this box only redraws the list and saves.
			if (m.ImportAccountsWizard.Open(autoresponder.Accounts) == DialogResult.OK)
				AccountsChanged();
		}

		private void buttonEditAccount_Click(object sender, EventArgs e)
		{
			int i = checkedListBoxAccounts.SelectedIndex;
			// Needs a selected account; Open gets the Account object, and on OK the list is
			// redrawn and saved.
			if (i >= 0 && m.AccountDlg.Open(autoresponder.Accounts[i]) == DialogResult.OK)
				AccountsChanged();
		}

		private void buttonRemoveAccount_Click(object sender, EventArgs e)
		{
			int i = checkedListBoxAccounts.SelectedIndex;
			if (i < 0) return;
			autoresponder.Accounts.RemoveAt(i);
			AccountsChanged();
		}

		/// <summary>
		/// Offers the accounts of the other autoresponders, simple and follow-up.
		/// </summary>
		private void buttonCopyAccounts_Click(object sender, EventArgs e)
		{
			// Gathers the accounts of every other autoresponder in both lists, with duplicates, as
			// the choices offered beside this autoresponder's own list.
			Accounts others = new Accounts();
			foreach (Autoresponders list in new Autoresponders[] { m.Autoresponders, m.FollowupAutoresponders })
				foreach (Autoresponder other in list)
					if (other != autoresponder)
						others.AddRange(other.Accounts);
			if (m.SelectAccountsDlg.Open(others, autoresponder.Accounts) == DialogResult.OK)
				AccountsChanged();
		}

		/// <summary>
		/// Account changes reach the disk at once, while page edits wait for Save.
		/// </summary>
		private void AccountsChanged()
		{
			FillAccounts();
			Save();
		}

		private void buttonAddCondition_Click(object sender, EventArgs e)
		{
			// Tag holds the set index, 0 or 1, given by PlaceConditionsAndActions.
			int i = (int)((Control)sender).Tag;
			Condition condition = new Condition();
			// The new condition joins the set only when the wizard ends with OK.
			using (ConditionWizard wizard = new ConditionWizard())
				if (wizard.Open(condition) != DialogResult.OK)
					return;
			Conditions(i).Add(condition);
			ConditionsChanged(i);
		}

		private void buttonEditCondition_Click(object sender, EventArgs e)
		{
			int i = (int)((Control)sender).Tag;
			int index = listBoxConditions[i].SelectedIndex;
			// The set's entry is cast to Condition and handed to the dialog; on OK only the list
			// is redrawn and the file saved.
			if (index >= 0 && m.ConditionDlg.Open((Condition)Conditions(i)[index]) == DialogResult.OK)
				ConditionsChanged(i);
		}

		private void buttonRemoveCondition_Click(object sender, EventArgs e)
		{
			int i = (int)((Control)sender).Tag;
			int index = listBoxConditions[i].SelectedIndex;
			if (index < 0) return;
			Conditions(i).RemoveAt(index);
			ConditionsChanged(i);
		}

		/// <summary>
		/// Like accounts, condition changes are saved straight away.
		/// </summary>
		private void ConditionsChanged(int i)
		{
			FillConditions(i);
			Save();
		}

		/// <summary>
		/// The dialog gets the set's ForwardedMessageOptions; OK saves the whole list.
		/// </summary>
		private void buttonForwardOptions_Click(object sender, EventArgs e)
		{
			int i = (int)((Control)sender).Tag;
			using (ForwardedMessageOptionsDlg dlg = new ForwardedMessageOptionsDlg())
				if (dlg.Open(Actions(i).ForwardedMessageOptions) == DialogResult.OK)
					Save();
		}

		private void buttonNewMessage_Click(object sender, EventArgs e)
		{
			int i = (int)((Control)sender).Tag;
			// Always edits the first entry of NewMessages, so that list needs at least one.
			EditMessage(Actions(i).NewMessages[0]);
		}

		private void buttonEditMessage_Click(object sender, EventArgs e)
		{
			// Redraws the list on OK so that a changed subject or interval shows, keeping the same
			// selection.
			if (EditMessage(SelectedMessage))
				FillMessages(listBoxMessages.SelectedIndex);
		}

		/// <summary>
		/// A follow-up message is added at the end of the series; one given up is deleted again.
		/// </summary>
		private void buttonAddMessage_Click(object sender, EventArgs e)
		{
			// Created before the wizard runs and tied to autoresponder, which is why a cancel has
			// to delete its directory.
			AutoresponderMessage message = new AutoresponderMessage(autoresponder);
			using (MessageWizard wizard = new MessageWizard())
				if (wizard.Open(autoresponder, message) != DialogResult.OK)
				{
					message.DeleteDirectory();
					return;
				}
			autoresponder.Messages.Add(message);
			FillMessages(autoresponder.Messages.Count - 1);
		}

		/// <summary>
		/// The reply stays; a follow-up message goes with its folder and its tracking reports.
		/// </summary>
		private void buttonDeleteMessage_Click(object sender, EventArgs e)
		{
			int i = listBoxMessages.SelectedIndex;
			// i < 1 refuses both the reply at index 0 and no selection (-1).
			if (i < 1 || Dialogs.Question("Delete the selected follow-up message?") != DialogResult.Yes)
				return;
			AutoresponderMessage message = autoresponder.Messages[i];
			autoresponder.Messages.Remove(message);
			message.DeleteDirectory();
			// Selects the message before the deleted one, which is at worst the reply.
			FillMessages(i - 1);
		}

		/// <summary>
		/// True only when the wizard ended with OK, after the list was saved.
		/// </summary>
		private bool EditMessage(AutoresponderMessage message)
		{
			using (MessageWizard wizard = new MessageWizard())
				if (wizard.Open(autoresponder, message) != DialogResult.OK)
					return false;
			Save();
			return true;
		}

		private void listBoxMessages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 after Items.Clear and for an empty list; the view then keeps
			// what it showed.
			if (listBoxMessages.SelectedIndex >= 0)
				emailMessageViewBox.Bind(SelectedMessage);
		}

		/// <summary>
		/// The Statistics page shows the message selected on the Messages page, asking the
		/// tracking service for its counts each time the page is opened.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Runs on every tab switch and from Bind; only the Statistics page loads anything.
			if (tabControl.SelectedTab == tabPageStatistics && autoresponder != null)
			{
				ShowCounts();
				ShowReports();
				// The stored counts show first; fresh ones arrive later through
				// TrackProxy_StatisticsChanged.
				buttonRefreshStatistics_Click(sender, e);
			}
		}

		private void buttonRefreshStatistics_Click(object sender, EventArgs e)
		{
			// Only starts the request; the answer comes back through StatisticsChanged to each
			// subscribed box.
			m.TrackProxy.BeginGetMessageStatistics(autoresponder.TrackID, SelectedMessage.TrackID);
		}

		/// <summary>
		/// Opens (the link "") or the clicks on the link chosen.
		/// </summary>
		private void comboBoxReport_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxReport.SelectedIndex >= 0)
				openStatisticsBox.Bind(SelectedMessage.TrackID, comboBoxReport.SelectedIndex == 0 ? "" : (string)comboBoxReport.SelectedItem);
		}

		private void buttonUnsubscribes_Click(object sender, EventArgs e)
		{
			using (UnsubscribeStatisticsDlg dlg = new UnsubscribeStatisticsDlg())
				dlg.Open(SelectedMessage.TrackID);
		}

		/// <summary>
		/// Comes on the service's thread: the counts are kept in the message they belong to, on
		/// the window's thread.
		/// </summary>
		private void TrackProxy_StatisticsChanged(MessageStatistics statistics)
		{
			// BeginInvoke needs a window handle, so updates that arrive before the box has one are
			// dropped.
			if (!IsHandleCreated) return;
			BeginInvoke(new MethodInvoker(delegate
			{
				// Checked on the window's thread, where autoresponder may have changed since the
				// request; statistics for another campaign are ignored.
				if (autoresponder == null || autoresponder.TrackID != statistics.CampaignID) return;
				foreach (AutoresponderMessage message in autoresponder.Messages)
					if (message.TrackID == statistics.MessageID)
					{
						message.OpenCount = statistics.OpenCount;
						message.ClickCount = statistics.ClickCount;
						message.UnsubscribeCount = statistics.UnsubscribeCount;
						// Redraws the label for the selected message, which need not be the
						// message just updated.
						ShowCounts();
					}
			}));
		}
		#endregion
	}
}
