/*
 * Builds the settings dialog in code: NewPage and Add place the controls on five tab pages, each
 * control one row below the last. Each time the dialog becomes visible it reads m.Settings and its
 * SMTPSettings into the controls and selects tab Page. OK writes the values back, restarts the
 * scheduler and, when tracking is on, calls m.TrackProxy.Init. Cancel writes nothing, and the next
 * show reloads the stored values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// File > Settings: one page for each group of m.Settings. The dialog shows the settings each time it opens on the
	/// page Page names, and OK writes them back into the same objects, so the mailer, which holds
	/// m.Settings.SMTPSettings, sends the next message with them. m.Stop saves them to the settings file.
	/// </summary>
	public class SettingsDlg : DialogBase
	{
		/// <summary>
		/// Index of the tab selected when the dialog is shown (0 SMTP through 4 General).
		/// OnVisibleChanged reads it, so it must be set before the dialog is shown.
		/// </summary>
		public int Page;

		private TabControl tabControl;
		private TabPage tabPageSMTP;
		private TabPage tabPageDNS;
		private TabPage tabPageMessages;
		private TabPage tabPageTracking;
		private TabPage tabPageGeneral;
		private CheckBox checkBoxUseRelay;
		private TextBox textBoxRelayHost;
		private NumericUpDown numericRelayPort;
		private NumericUpDown numericThreadsCount;
		private CheckBox checkBoxDnsFromTcpIp;
		private TextBox textBoxPrimaryDNS;
		private TextBox textBoxSecondaryDNS;
		private NumericUpDown numericExpireDays;
		private NumericUpDown numericNextAttemptMinutes;
		private CheckBox checkBoxLoadResources;
		private CheckBox checkBoxDeleteScript;
		private CheckBox checkBoxTrackEnabled;
		private CheckBox checkBoxTrackUseUserDomain;
		private TextBox textBoxTrackUserDomain;
		private CheckBox checkBoxSchedulerEnabled;
		private NumericUpDown numericSchedulerInterval;
		private CheckBox checkBoxShowWizard;
		private CheckBox checkBoxHideToTray;
		private Button buttonOK;
		private Button buttonCancel;

		public SettingsDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageSMTP = NewPage("SMTP");
			this.tabPageDNS = NewPage("DNS");
			this.tabPageMessages = NewPage("Messages");
			this.tabPageTracking = NewPage("Tracking");
			this.tabPageGeneral = NewPage("General");
			this.checkBoxUseRelay = AddCheckBox(tabPageSMTP, "checkBoxUseRelay", "Send through a relay server");
			this.textBoxRelayHost = AddTextBox(tabPageSMTP, "textBoxRelayHost", "Relay server:");
			this.numericRelayPort = AddNumeric(tabPageSMTP, "numericRelayPort", "Port:", 1, 65535);
			this.numericThreadsCount = AddNumeric(tabPageSMTP, "numericThreadsCount", "Messages sent at the same time:", 1, 1);
			this.checkBoxDnsFromTcpIp = AddCheckBox(tabPageDNS, "checkBoxDnsFromTcpIp", "Take the DNS servers from the network settings at start");
			this.textBoxPrimaryDNS = AddTextBox(tabPageDNS, "textBoxPrimaryDNS", "Primary DNS server:");
			this.textBoxSecondaryDNS = AddTextBox(tabPageDNS, "textBoxSecondaryDNS", "Secondary DNS server:");
			this.numericExpireDays = AddNumeric(tabPageMessages, "numericExpireDays", "Retry unsent messages for (days):", 0, 365);
			this.numericNextAttemptMinutes = AddNumeric(tabPageMessages, "numericNextAttemptMinutes", "Wait between attempts (minutes):", 1, 10080);
			this.checkBoxLoadResources = AddCheckBox(tabPageMessages, "checkBoxLoadResources", "Put the pictures of new messages into the message");
			this.checkBoxDeleteScript = AddCheckBox(tabPageMessages, "checkBoxDeleteScript", "Delete scripts from the HTML of messages");
			this.checkBoxTrackEnabled = AddCheckBox(tabPageTracking, "checkBoxTrackEnabled", "Track the opens of new messages");
			this.checkBoxTrackUseUserDomain = AddCheckBox(tabPageTracking, "checkBoxTrackUseUserDomain", "Use my own domain for the tracking links");
			this.textBoxTrackUserDomain = AddTextBox(tabPageTracking, "textBoxTrackUserDomain", "Domain:");
			this.checkBoxSchedulerEnabled = AddCheckBox(tabPageGeneral, "checkBoxSchedulerEnabled", "Load and process the mail automatically");
			this.numericSchedulerInterval = AddNumeric(tabPageGeneral, "numericSchedulerInterval", "Every (minutes):", 1, 1440);
			this.checkBoxShowWizard = AddCheckBox(tabPageGeneral, "checkBoxShowWizard", "Show the autoresponder wizard when the program starts");
			this.checkBoxHideToTray = AddCheckBox(tabPageGeneral, "checkBoxHideToTray", "Hide the minimized window to the tray");
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageSMTP);
			this.tabControl.Controls.Add(this.tabPageDNS);
			this.tabControl.Controls.Add(this.tabPageMessages);
			this.tabControl.Controls.Add(this.tabPageTracking);
			this.tabControl.Controls.Add(this.tabPageGeneral);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(464, 240);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(316, 256);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(397, 256);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// SettingsDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(480, 288);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "SettingsDlg";
			this.Text = "Settings";
			this.ResumeLayout(false);
		}
		#endregion

		#region Layout
		private static TabPage NewPage(string text)
		{
			TabPage page = new TabPage(text);
			// Gives names like "tabPageSMTP", matching the field names.
			page.Name = "tabPage" + text;
			return page;
		}

		/// <summary>
		/// Each control of a page goes one row below the last.
		/// </summary>
		private static T Add<T>(TabPage page, string name, string label, int left) where T : Control, new()
		{
			// The first row starts at 12, and each later one 8 pixels below the last control
			// added: a previous bottom of 33 puts the next row at 41. Labels are added before
			// their inputs, so the last control is always an input and rows are spaced by the
			// inputs.
			int top = page.Controls.Count == 0 ? 12 : page.Controls[page.Controls.Count - 1].Bottom + 8;
			if (label != null)
			{
				Label labelControl = new Label();
				labelControl.Text = label;
				labelControl.Location = new Point(12, top + 3);
				// The label fills the space up to the input, leaving a 4-pixel gap: for an input
				// at left 240, the label starts at 12 and is 224 wide.
				labelControl.Size = new Size(left - 16, 20);
				page.Controls.Add(labelControl);
			}
			T control = new T();
			control.Name = name;
			control.Location = new Point(left, top);
			// Every control ends at x 440: an input at left 240 is 200 wide, and a check box at 12
			// is 428 wide.
			control.Width = 440 - left;
			page.Controls.Add(control);
			return control;
		}

		private static CheckBox AddCheckBox(TabPage page, string name, string text)
		{
			// A check box has no separate label and carries its own text.
			CheckBox checkBox = Add<CheckBox>(page, name, null, 12);
			checkBox.Text = text;
			return checkBox;
		}

		private static TextBox AddTextBox(TabPage page, string name, string label)
		{
			return Add<TextBox>(page, name, label, 240);
		}

		private static NumericUpDown AddNumeric(TabPage page, string name, string label, int minimum, int maximum)
		{
			NumericUpDown numeric = Add<NumericUpDown>(page, name, label, 240);
			numeric.Minimum = minimum;
			numeric.Maximum = maximum;
			return numeric;
		}
		#endregion

		#region Events processing
		/// <summary>
		/// The dialog stays alive between uses: each time it is shown, it shows the current settings on the page asked
		/// for.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Values load only when the dialog is shown, so edits discarded with Cancel are
			// replaced on the next show.
			if (!Visible) return;

			Network.SMTP.SMTPSettings smtp = m.Settings.SMTPSettings;
			checkBoxUseRelay.Checked = smtp.UseRelay;
			textBoxRelayHost.Text = smtp.RelayHost;
			// Each stored value must lie within its control's range or setting Value throws:
			// RelayPort 1 to 65535, expire days 0 to 365, attempt wait 1 to 10080, scheduler
			// interval 1 to 1440.
			numericRelayPort.Value = smtp.RelayPort;
			// m.Start has capped the count at this limit.
			numericThreadsCount.Maximum = smtp.MaxThreadsLimit;
			// The maximum is raised before the value is set, because any count above the
			// designer's maximum of 1 would otherwise throw.
			numericThreadsCount.Value = smtp.ThreadsCount;
			checkBoxDnsFromTcpIp.Checked = smtp.DnsFromTcpIp;
			textBoxPrimaryDNS.Text = smtp.PrimaryDNS;
			textBoxSecondaryDNS.Text = smtp.SecondaryDNS;
			numericExpireDays.Value = m.Settings.UnsendableMessagesExpireDays;
			numericNextAttemptMinutes.Value = m.Settings.NextAttemptMinutes;
			checkBoxLoadResources.Checked = m.Settings.LoadResourcesIntoMessage;
			checkBoxDeleteScript.Checked = m.Settings.DeleteScriptFromHtml;
			checkBoxTrackEnabled.Checked = m.Settings.TrackEnabled;
			checkBoxTrackUseUserDomain.Checked = m.Settings.TrackUseUserDomain;
			textBoxTrackUserDomain.Text = m.Settings.TrackUserDomain;
			checkBoxSchedulerEnabled.Checked = m.Settings.Scheduler.Enabled;
			numericSchedulerInterval.Value = m.Settings.Scheduler.Interval;
			checkBoxShowWizard.Checked = m.Settings.ShowWizardWhenStartApp;
			checkBoxHideToTray.Checked = smtp.HideToTray;
			tabControl.SelectedIndex = Page;
		}

		/// <summary>
		/// Runs before the dialog closes with OK, which comes from the button's DialogResult, and
		/// writes each control into the object it was read from.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			Network.SMTP.SMTPSettings smtp = m.Settings.SMTPSettings;
			smtp.UseRelay = checkBoxUseRelay.Checked;
			// Host and DNS texts are only trimmed here; no other check is made on them.
			smtp.RelayHost = textBoxRelayHost.Text.Trim();
			smtp.RelayPort = (int)numericRelayPort.Value;
			smtp.ThreadsCount = (int)numericThreadsCount.Value;
			smtp.DnsFromTcpIp = checkBoxDnsFromTcpIp.Checked;
			smtp.PrimaryDNS = textBoxPrimaryDNS.Text.Trim();
			smtp.SecondaryDNS = textBoxSecondaryDNS.Text.Trim();
			m.Settings.UnsendableMessagesExpireDays = (int)numericExpireDays.Value;
			m.Settings.NextAttemptMinutes = (int)numericNextAttemptMinutes.Value;
			m.Settings.LoadResourcesIntoMessage = checkBoxLoadResources.Checked;
			m.Settings.DeleteScriptFromHtml = checkBoxDeleteScript.Checked;
			m.Settings.TrackEnabled = checkBoxTrackEnabled.Checked;
			m.Settings.TrackUseUserDomain = checkBoxTrackUseUserDomain.Checked;
			m.Settings.TrackUserDomain = textBoxTrackUserDomain.Text.Trim();
			m.Settings.Scheduler.Enabled = checkBoxSchedulerEnabled.Checked;
			m.Settings.Scheduler.Interval = (int)numericSchedulerInterval.Value;
			m.Settings.ShowWizardWhenStartApp = checkBoxShowWizard.Checked;
			smtp.HideToTray = checkBoxHideToTray.Checked;
			// The timer takes the new interval now.
			m.Settings.Scheduler.Start();
			// Tracking turned on has its account now, which the tracked links of the messages saved from now on name.
			if (m.Settings.TrackEnabled)
				m.TrackProxy.Init();
		}
		#endregion
	}
}
