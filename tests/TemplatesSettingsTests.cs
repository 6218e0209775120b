using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ADODB;
using Common;
using Network.SMTP;
using Responder;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// The Settings dialog, the Templates store and the Log tab.
	public class TemplatesSettingsTests
	{
		// Once a dialog of type T opens (modal, from the click that follows), act on it.
		static void WhenShown<T>(Action<Form> act) where T : Form
		{
			Timer timer = new Timer();
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open is T && open.Visible)
					{
						timer.Stop();
						act(open);
						break;
					}
				}
			};
			timer.Start();
		}

		// A relay set in File > Settings goes into the settings that the mailer sends with, and comes back from the
		// settings file at the next start.
		[Fact]
		public void RelayChangedInSettingsSurvivesARestart()
		{
			string fileName = Path.GetTempFileName();
			File.Delete(fileName);
			m.Settings = Settings.Load(fileName);
			using (SettingsDlg dlg = new SettingsDlg())
			{
				dlg.Shown += delegate
				{
					Find<CheckBox>(dlg, "checkBoxUseRelay").Checked = true;
					Find<TextBox>(dlg, "textBoxRelayHost").Text = "127.0.0.1";
					Find<NumericUpDown>(dlg, "numericRelayPort").Value = 2525;
					Find<Button>(dlg, "buttonOK").PerformClick();
				};
				Assert.Equal(DialogResult.OK, dlg.ShowDialog());
			}

			m.Settings.Save();
			SMTPSettings loaded = Settings.Load(fileName).SMTPSettings;
			Assert.True(loaded.UseRelay);
			Assert.Equal("127.0.0.1", loaded.RelayHost);
			Assert.Equal(2525, loaded.RelayPort);
		}

		// A template is created, filled, renamed (a name taken is refused), found again at the next start, and deleted.
		[Fact]
		public void TemplateIsCreatedRenamedReloadedAndDeleted()
		{
			Templates templates = new Templates();
			templates.Init();
			if (templates.Contains("Welcome")) templates.Delete("Welcome");
			string first = templates.New();
			string second = templates.New();
			File.WriteAllText(templates.GetFileName(first), "<p>Hello [Name]</p>");

			templates.Rename(first, "Welcome");
			Assert.Throws<ArgumentException>(() => templates.Rename(second, "Welcome"));
			Assert.Throws<ArgumentException>(() => templates.Rename(second, "a\\b"));

			Templates loaded = new Templates();
			loaded.Init();
			Assert.True(loaded.Contains("Welcome"));
			Assert.False(loaded.Contains(first));
			Assert.Equal("<p>Hello [Name]</p>", File.ReadAllText(loaded.GetFileName("Welcome")));

			loaded.Delete("Welcome");
			loaded.Delete(second);
			Assert.False(Directory.Exists(templates.GetDirName("Welcome")));
		}

		// Edit opens the selected template in the message editor; OK writes the page into the template's folder.
		[Fact]
		public void TemplateIsEditedThroughTheMessageEditor()
		{
			if (m.Settings == null) m.Settings = new Settings();
			Templates templates = new Templates();
			templates.Init();
			string name = templates.New();
			using (Form form = new Form())
			{
				TemplateBox box = new TemplateBox();
				form.Controls.Add(box);
				form.Show();
				box.Bind(templates, true);
				Find<ListView>(box, "listView").Items[templates.IndexOf(name)].Selected = true;

				WhenShown<DialogBase>(dlg =>
				{
					Find<TextBox>(dlg, "textBoxBody").Text = "<p>Hello [Name]</p>";
					Find<Button>(dlg, "buttonOK").PerformClick();
				});
				Find<ToolStrip>(box, "toolStrip").Items["buttonEdit"].PerformClick();
			}

			Assert.Equal("<p>Hello [Name]</p>", File.ReadAllText(templates.GetFileName(name)));
			templates.Delete(name);
		}

		// The Log tab lists the entries, the newest first, and Clear with 0 days empties it.
		[Fact]
		public void LogTabListsEntriesAndClearEmptiesIt()
		{
			string fileName = Path.GetTempFileName();
			File.Copy(Seed("log.mdb"), fileName, true);
			ConnectionClass cn = new ConnectionClass();
			cn.Open(string.Format(m.cnstringTemplate, fileName), "", "", -1);
			Log log = new Log(cn, "Log");
			log.ThreadSafeAdd("Engine", "Load & Process", "2 messages loaded");
			log.ThreadSafeAdd("Error", "Mailbox locked", "details");

			using (Form form = new Form())
			{
				StaticLogBox box = new StaticLogBox();
				form.Controls.Add(box);
				form.Show();
				box.Bind(log);
				DataGridView grid = Find<DataGridView>(box, "grid");
				Assert.Equal(2, grid.Rows.Count);
				Assert.Equal("Mailbox locked", grid.Rows[0].Cells["Action"].Value);

				WhenShown<ClearLogDlg>(dlg => Find<Button>(dlg, "buttonOK").PerformClick());
				Find<ToolStrip>(box, "toolStrip").Items["buttonClear"].PerformClick();
				Assert.Equal(0, grid.Rows.Count);
			}
			cn.Close();
		}
	}
}
