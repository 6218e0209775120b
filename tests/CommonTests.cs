using System;
using System.IO;
using System.Windows.Forms;
using Common;
using ContactLists;
using Responder;
using Xunit;
using static Tests.TestTools;

// The tests open forms; Windows Forms under Mono takes them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class CommonTests
	{
		// Next and Back reach the wizard's Do as its own step names (New, Next, Prev), and Go shows
		// the page it names.
		[Fact]
		public void WizardNextAndBackMoveThroughPages()
		{
			using (SendToWizard wizard = new SendToWizard())
			{
				string steps = "";
				wizard.Shown += delegate
				{
					Label step = Find<Label>(wizard, "labelStep");
					steps += step.Text + "|";
					Find<RadioButton>(wizard, "radioButtonAddress").Checked = true;
					Click(wizard, "buttonNext");
					steps += step.Text + "|";
					Click(wizard, "buttonPrev");
					steps += step.Text + "|";
					Click(wizard, "buttonNext");
					Find<TextBox>(wizard, "EmailtextBox").Text = "joe@example.com";
					Click(wizard, "buttonNext");
				};

				Assert.Equal(DialogResult.OK, wizard.New());
				Assert.Equal("Select Recipients Source|Enter email address|Select Recipients Source|", steps);
			}
		}

		// An error is shown in the error dialog over the program's window (DataLayerTests: it is also logged).
		[Fact]
		public void ErrorIsShown()
		{
			string shown = null;
			using (Form window = new Form())
			{
				window.Show();
				Timer timer = new Timer();
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form is ErrorDlg)
						{
							shown = Find<Label>(form, "labelMessage").Text;
							timer.Stop();
							form.Close();
							break;
						}
					}
				};
				timer.Start();
				ExMgr.Error("Can not open log file.", new IOException("disk full"));
			}

			Assert.Equal("Can not open log file.", shown);
		}

		// The contacts databases register is saved on each change and loads back with its entries;
		// a register not saved yet loads empty.
		[Fact]
		public void ContactsDatabasesSurviveSaveAndLoad()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string fileName = Path.Combine(dir, "databases.bin");

			ContactsDatabases databases = ContactsDatabases.Deserialize(fileName);
			Assert.Equal(0, databases.Count);
			databases.Add(new ContactsDatabase("Work", dir));
			databases.Current = databases[0];

			ContactsDatabases loaded = ContactsDatabases.Deserialize(fileName);
			Assert.Equal(1, loaded.Count);
			Assert.Equal(dir + "\\Work.mdb", loaded[0].FileName);
			Assert.True(loaded[0].IsCurrent);
			Directory.Delete(dir, true);
		}
	}
}
