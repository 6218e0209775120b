using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ContactLists;
using ContactLists.Export.Db;
using DataConversion;
using Xunit;
using static Tests.TestTools;

namespace Tests
{
	// Import into and export from contact lists: the rows that a text file, a worksheet, an address book or a database
	// table give (DataSourceIterator), their columns mapped into a list (Importer), and a list's rows written into a
	// database table (Builder, DataConverter), up to the free version's limit.
	public class ImportExportTests : IDisposable
	{
		private string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private Lists lists = new Lists();
		private Form form = new Form();

		public ImportExportTests()
		{
			Directory.CreateDirectory(folder);
			ContactsDatabase database = new ContactsDatabase("Contacts", folder);
			File.Copy(Seed("ContactLists.mdb"), database.FileName);
			lists.Open(database);
			ListsManager.Lists = lists;
			IntPtr handle = form.Handle;
			Common.StaticCommon.MainForm = form;
			StaticLists.cultureInfo = CultureInfo.CurrentCulture;
		}

		public void Dispose()
		{
			lists.Close();
			form.Dispose();
			Directory.Delete(folder, true);
		}

		// Import > Text file: five contacts, a header row, a quoted name holding the separator, one row without an address.
		[Fact]
		public void TextImportMapsTheColumnsAndLeavesOutTheRowWithoutAnAddress()
		{
			DataSource source = Source(DataSourceFormat.Text, Write("contacts.csv", "Name,E-mail,City\n\"Lee, Ann\",ann@example.com,Boston\n"
				+ "Bob Stone,bob@example.com,Denver\nCarl Diaz,not-an-address,Austin\n\n\"Dora \"\"Dee\"\" Fox\",dora@example.com,\"New\nYork\"\n"
				+ "Eve Gray,eve@example.com,Miami\n"), "E-mail", "Name", "City");
			source.txtFormat = new TextFormat { FieldSeparator = ',', HaveTextQualifier = true };

			Assert.Equal(1, Import(source).BadEmailsCount);
			Assert.Equal(new[] { "ann@example.com Lee, Ann Boston", "bob@example.com Bob Stone Denver", "dora@example.com Dora \"Dee\" Fox New\r\nYork",
				"eve@example.com Eve Gray Miami" }, Rows("SELECT Email, Name, City FROM Addresses WHERE ListName = 'Customers' ORDER BY ID"));
		}

		// The text reader of ContactLists.Import.Text: plain fields stay apart, a quoted value holding the separator stays
		// whole, and one that goes on over the next lines takes them in, up to a separator that ends the line.
		[Fact]
		public void TextReaderSplitsTheFieldsAndReadsAQuotedValueOverLines()
		{
			ContactLists.Import.Text.CommonImportText reader = new ContactLists.Import.Text.CommonImportText();
			reader.Source = Write("contacts.txt", "Name;E-mail;City\n\"Lee; Ann\";ann@example.com;\"New\nYork\"\nBob Stone;bob@example.com;Denver\nCy Lin;cy@example.com;\"Old\nTown\";\n");
			reader.ReadFormat = new TextFormat { HaveTextQualifier = true };

			Assert.True(System.Threading.Tasks.Task.Run(() => reader.Load()).Wait(10000));
			Assert.Equal(new[] { "Name|E-mail|City", "\"Lee; Ann\"|ann@example.com|\"New\r\nYork\"", "Bob Stone|bob@example.com|Denver", "Cy Lin|cy@example.com|\"Old\r\nTown\"|" },
				reader.Cast<System.Collections.ArrayList>().Select(fields => string.Join("|", fields.Cast<string>())));
		}

		// Import > Text file, the wizard: the other separator chosen again after a radio one, and Back to the format and
		// to the list and on again, keep the format shown and the one new list.
		[Fact]
		public void TextImportWizardKeepsTheFormatAndTheNewListWhenGoingBack()
		{
			ListsManager manager = new ListsManager();
			manager.Bind(null, lists);
			char separator = ' ';
			TextFormat format = null;
			using (ContactLists.Import.Text.TextImportWizard wizard = new ContactLists.Import.Text.TextImportWizard())
			{
				DataSource source = new DataSource(DataSourceFormat.Text, Write("contacts.txt", "Name|E-mail\n\"Lee| Ann\"|ann@example.com\n"));
				typeof(ContactLists.Import.Text.TextImportWizard).GetField("source", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, source);
				typeof(ContactLists.Import.Text.TextImportWizard).GetField("ListManager", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, manager);
				typeof(Common.WizardBase).GetMethod("Go", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { "TextFormat" });
				Drive(delegate { wizard.ShowDialog(); }, delegate
				{
					wizard.RBtnOther.Checked = true;
					wizard.OtherSep.Text = "|";
					wizard.RadioBtComma.Checked = true;
					wizard.RBtnOther.Checked = true;
					separator = wizard.Format.FieldSeparator;
					wizard.FirstColNameCheck.Checked = true;
					wizard.HaveQcheck.Checked = true;
					Click(wizard, "buttonNext");
				}, delegate
				{
					Find<RadioButton>(wizard, "radioButtonNewList").Checked = true;
					Type(wizard, "textBoxNewList", "Imported");
					Click(wizard, "buttonNext");
				}, delegate
				{
					Click(wizard, "buttonPrev");
					Click(wizard, "buttonPrev");
					format = wizard.Format;
					Click(wizard, "buttonNext");
					Click(wizard, "buttonNext");
				}, form => form.Close());
			}

			Assert.Equal('|', separator);
			Assert.Equal(new object[] { '|', true, true }, new object[] { format.FieldSeparator, format.IncludeFieldName, format.HaveTextQualifier });
			Assert.Equal(new[] { "Imported" }, Rows("SELECT Name FROM Lists WHERE Name = 'Imported'"));
		}

		// Import > Excel file: the sheet named, its first row naming the columns.
		[Fact]
		public void ExcelImportReadsTheNamedSheet()
		{
			DataSource source = Source(DataSourceFormat.XL, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../contacts.xlsx"), "Email", "Name");
			source.TableName = "[Customers]";

			Assert.Equal(0, Import(source).BadEmailsCount);
			Assert.Equal(new[] { "nora@example.com Nora Park", "owen@example.com Owen Quinn", "pia@example.com Pia Reed" },
				Rows("SELECT Email, Name FROM Addresses WHERE ListName = 'Customers' ORDER BY ID"));
		}

		// Import > Excel file: the explorer cleared for another workbook shows nothing of the sheet shown before.
		[Fact]
		public void ExcelExplorerClearedShowsNoSheet()
		{
			object none = Missing.Value;
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../contacts.xlsx");
			using (Common.ExcelExplorerBox explorer = new Common.ExcelExplorerBox())
			{
				IntPtr handle = explorer.Handle;
				explorer.Open(new Excel.ApplicationClass().Workbooks.Open(file, none, true, none, none, none, none, none, none, none, none, none, none).Worksheets);
				Assert.Equal("nora@example.com", ((System.Data.DataTable)explorer.sheetBox.dataGrid.DataSource).Rows[0]["Email"]);

				explorer.Clear();
				Assert.Empty(((System.Data.DataTable)explorer.sheetBox.dataGrid.DataSource).Rows);
			}
		}

		// Import > Windows Address Book: the book's names and addresses, as the wizard maps them.
		[Fact]
		public void AddressBookImportTakesNamesAndAddresses()
		{
			DataSource source = Source(DataSourceFormat.WAB, Write("book.wab", "Liam Moss <liam@example.com>\nmia@example.com\n"), "Email", "Name");

			Import(source);
			Assert.Equal(new[] { "liam@example.com Liam Moss", "mia@example.com mia@example.com" },
				Rows("SELECT Email, Name FROM Addresses WHERE ListName = 'Customers' ORDER BY ID"));
		}

		// Import > Outlook: every address list with its Internet addresses.
		[Fact]
		public void OutlookImportReadsEveryAddressList()
		{
			Environment.SetEnvironmentVariable("OUTLOOK_CONTACTS", Write("outlook.txt", "Ivy Hill <ivy@example.com>\n[Suppliers]\nkim@example.org\n"));

			global::Import.ImportAddresses.AddressLists addressLists = new global::Import.ImportAddresses().GetAddressLists();

			Assert.Equal(new[] { "Contacts: Ivy Hill ivy@example.com", "Suppliers: kim@example.org kim@example.org" },
				Enumerable.Range(0, addressLists.Count).SelectMany(i => Enumerable.Range(0, addressLists[i].Count)
				.Select(j => addressLists[i].Name + ": " + addressLists[i][j].Name + " " + addressLists[i][j].Address)));
		}

		// Import > Database: a table of an Access database, mapped.
		[Fact]
		public void DatabaseImportReadsTheTable()
		{
			string file = Path.Combine(folder, "Outside.mdb");
			File.Copy(Lists.dbfilename, file);
			Execute(file, "CREATE TABLE People (Mail TEXT, FullName TEXT)", "INSERT INTO People VALUES ('ann@example.com', 'Ann')");
			DataSource source = Source(DataSourceFormat.Access, file, "Mail", "FullName");
			source.TableName = "People";

			Import(source);
			Assert.Equal(new[] { "ann@example.com Ann" }, Rows("SELECT Email, Name FROM Addresses WHERE ListName = 'Customers'"));
		}

		// Export > Text file and Excel file read the list's rows from the contacts database.
		[Fact]
		public void ExportReadsTheRowsOfTheList()
		{
			Fill(3);
			DataSource source = new DataSource(DataSourceFormat.Dbf, Lists.dbfilename);
			source.CommandText = "SELECT TOP 2 * FROM Addresses WHERE ListName = 'Customers'";
			DataSourceIterator records = new DataSourceIterator();
			records.Open(source);

			Assert.Equal(new[] { "user1@example.com", "user2@example.com" }, records.Cast<Interfaces.iFields>().Select(row => (string)row["Email"].Value));
			records.Close();
		}

		// Export > Text file: Other with "|" typed, then Comma, then Other again; the separator is the typed one again.
		[Fact]
		public void TextExportTakesTheOtherSeparatorChosenAgain()
		{
			Fill(1);
			ListsManager manager = new ListsManager { SelectedListName = "Customers" };
			string preview = null;

			Answer<ContactLists.Export.Text.TextExportWizard>(delegate(ContactLists.Export.Text.TextExportWizard wizard)
			{
				Click(wizard, "buttonNext");
				Find<RadioButton>(wizard, "radioButtonOther").Checked = true;
				Type(wizard, "textBoxOtherSep", "|");
				Find<RadioButton>(wizard, "radioButtonComma").Checked = true;
				Find<RadioButton>(wizard, "radioButtonOther").Checked = true;
				preview = Find<TextBox>(wizard, "textBoxPreview").Text;
				wizard.Close();
			}, delegate { new ContactLists.Export.Text.TextExportWizard().Open(lists["Customers"], manager); });

			Assert.Equal(new[] { "Email|StatusName|SMTPServer|SMTPServerReply|VerificationDate", "user1@example.com||||" }, Lines(preview));
		}

		// The text format dialog: it opens on the list with its preview, a contact without a name shows an empty name, and
		// Other chosen again takes the separator typed in it.
		[Fact]
		public void TextFormatDialogPreviewsTheChosenFormat()
		{
			Fill(1);
			Common.Data.DBTools.Execute(Lists.cn, "INSERT INTO Addresses (Email, ListName) VALUES (?, ?)", "noname@example.com", "Customers");
			ListsManager manager = new ListsManager { SelectedListName = "Customers" };
			string opened = null, preview = null;

			Answer<ContactLists.Export.Text.SaveTextFormatDlg>(delegate(ContactLists.Export.Text.SaveTextFormatDlg dialog)
			{
				opened = Find<TextBox>(dialog, "textBoxPreview").Text;
				Find<CheckBox>(dialog, "checkBoxName").Checked = true;
				dialog.radioButtonOther.Checked = true;
				dialog.textBoxOtherSep.Text = "|";
				dialog.radioButtonComma.Checked = true;
				dialog.radioButtonOther.Checked = true;
				preview = Find<TextBox>(dialog, "textBoxPreview").Text;
				dialog.Close();
			}, delegate { new ContactLists.Export.Text.SaveTextFormatDlg().Open(null, ItemTypeEnum.All, manager); });

			Assert.Equal(new[] { "Email", "user1@example.com", "noname@example.com" }, Lines(opened));
			Assert.Equal(new[] { "Email|Name", "user1@example.com|User 1", "noname@example.com|" }, Lines(preview));
		}

		// Export > Database, a new table of an Access database: the free version stops at its limit, and says so.
		[Fact]
		public void DatabaseExportIntoANewTableStopsAtTheFreeLimit()
		{
			Fill(StaticLists.TrialEmailsCount + 5);
			string file = Path.Combine(folder, "Export.mdb");
			File.Copy(Lists.dbfilename, file);
			DataSource destination = new DataSource(DataSourceFormat.Access, file);
			destination.ConnectionString = string.Format(DataConverter.AccessTemplate, file);
			destination.TableName = "Exported";

			Assert.Equal("You can't save more emails in the free version", Export(destination, true));
			Assert.Equal(new[] { StaticLists.TrialEmailsCount + " " + StaticLists.TrialEmailsCount + " Customers" }, Rows("SELECT Count(*), Max(ID), Min(ListName) FROM Exported", file));
			// A table that is there already: the CREATE TABLE fails, and the builder's connection is closed all the same.
			Assert.Equal(0, FailedCreate(destination, (builder, fields) => builder.CreateTableAcces("Exported", fields)));
		}

		// Export > Database, an existing table of a MySQL database: the mapped columns only.
		[Fact]
		public void DatabaseExportIntoAMySqlTableWritesTheMappedColumns()
		{
			Dictionary<string, string> server = Script("start");
			Assert.True(server.ContainsKey("MYSQL_PORT"), "MariaDB did not start");
			try
			{
				Fill(2);
				DataSource destination = new DataSource(DataSourceFormat.OleDb, "MySQL");
				destination.ConnectionString = "Provider=MSDASQL;Driver={MySQL ODBC 8.0 Unicode Driver};Server=127.0.0.1;Port=" + server["MYSQL_PORT"]
					+ ";Database=contacts;Uid=root;Pwd=";
				destination.TableName = "Subscribers";
				destination.ColumnsMapping.Add("Email", "Address");
				destination.ColumnsMapping.Add("Name", "FullName");
				destination.ColumnsMapping.Add("URL", "");

				Assert.Null(Export(destination, false));
				ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
				cn.Open(destination.ConnectionString, "", "", -1);
				Assert.Equal(new[] { "user1@example.com User 1 ", "user2@example.com User 2 " }, Rows("SELECT Address, FullName, Site FROM Subscribers", cn));
				Assert.Equal(0, FailedCreate(destination, (builder, fields) => builder.CreateTableMySQL("Subscribers", fields)));
			}
			finally
			{
				Script("stop " + server["MYSQL_DIR"]);
			}
		}

		private DataSource Source(DataSourceFormat format, string name, string email, string contactName, string city = null)
		{
			DataSource source = new DataSource(format, name);
			source.ListName = "Customers";
			source.ColumnsMapping.Add("Email", email);
			source.ColumnsMapping.Add("Name", contactName);
			if (city != null) source.ColumnsMapping.Add("City", city);
			lists.Add(new List("Customers", ""), false);
			return source;
		}

		/// <summary>
		/// Runs an Importer to its end; the list's rows are added on this thread, as on the program's.
		/// </summary>
		private Importer Import(DataSource source)
		{
			Importer importer = new Importer(source);
			bool done = false;
			importer.Completed += delegate { done = true; };
			importer.Start();
			for (Stopwatch watch = Stopwatch.StartNew(); !done && watch.ElapsedMilliseconds < 20000; Thread.Sleep(5)) Application.DoEvents();
			Assert.True(done);
			return importer;
		}

		/// <summary>
		/// Exports the list's rows through the export wizard's own steps (the new table built first), on this thread; the
		/// message the wizard shows, if any, is closed and returned.
		/// </summary>
		private string Export(DataSource destination, bool newTable)
		{
			destination.ListName = "Customers";
			return Answer<Form>(null, delegate
			{
				using (DatabaseExportWizard wizard = new DatabaseExportWizard())
				{
					IntPtr handle = wizard.Handle;
					typeof(DatabaseExportWizard).GetField("source", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, destination);
					wizard.execute = true;
					if (newTable) Assert.True((bool)typeof(DatabaseExportWizard).GetMethod("CreateNewTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, null));
					wizard.Export();
				}
			});
		}

		/// <summary>
		/// Runs a Builder's CREATE TABLE that must fail on the destination's database; returns its connection's state after.
		/// </summary>
		private int FailedCreate(DataSource destination, Action<Builder, ADODB.Fields> create)
		{
			ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
			cn.ConnectionString = destination.ConnectionString;
			ADODB.Recordset rs = lists["Customers"].GetRecordset();
			Assert.ThrowsAny<Exception>(() => create(new Builder(cn), rs.Fields));
			rs.Close();
			return cn.State;
		}

		private static string[] Lines(string text)
		{
			return text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		private void Fill(int count)
		{
			lists.Add(new List("Customers", ""), false);
			for (int i = 1; i <= count; i++)
				lists["Customers"].Add(new Recipient { Email = "user" + i + "@example.com", Name = "User " + i });
		}

		private string Write(string name, string text)
		{
			string file = Path.Combine(folder, name);
			File.WriteAllText(file, text);
			return file;
		}

		private static void Execute(string file, params string[] sql)
		{
			ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
			cn.Open(string.Format(DataConverter.AccessTemplate, file), "", "", -1);
			foreach (string statement in sql) Common.Data.DBTools.Execute(cn, statement);
			cn.Close();
		}

		private string[] Rows(string sql, string file = null)
		{
			ADODB.ConnectionClass cn = new ADODB.ConnectionClass();
			cn.Open(string.Format(DataConverter.AccessTemplate, file ?? Lists.dbfilename), "", "", -1);
			return Rows(sql, cn);
		}

		private static string[] Rows(string sql, ADODB.ConnectionClass cn)
		{
			List<string> rows = new List<string>();
			ADODB.Recordset rs = Common.Data.DBTools.GetRecordset(cn, sql);
			for (; !rs.EOF; rs.MoveNext())
				rows.Add(string.Join(" ", rs.Fields.Cast<ADODB.Field>().Select(field => Convert.ToString(field.Value))));
			cn.Close();
			return rows.ToArray();
		}

		private static Dictionary<string, string> Script(string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../mariadb.sh") + " " + arguments);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Split('\n').Where(line => line.Contains("=")).ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1).Trim());
			}
		}
	}
}
