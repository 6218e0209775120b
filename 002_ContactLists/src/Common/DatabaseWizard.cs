/*
 * Collects a name and a connection for a new Database in a modal dialog and returns it to the
 * caller, which adds it to its set. OK builds a candidate and tries to open it. DialogResult is
 * set only when that works, so every failure leaves the dialog open for another try.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Registers an outside database under a name: an Access database file, or a MySQL database reached through
	/// its ODBC connection string. The database is opened before it is taken.
	/// </summary>
	public class DatabaseWizard : Form
	{
		private Label labelName;
		private TextBox textBoxName;
		private RadioButton radioButtonAccess;
		private TextBox textBoxFile;
		private Button buttonBrowse;
		private RadioButton radioButtonODBC;
		private TextBox textBoxConnection;
		private Button buttonOK;
		private Button buttonCancel;
		private Databases databases;
		private Database database;

		public DatabaseWizard()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.radioButtonAccess = new System.Windows.Forms.RadioButton();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.radioButtonODBC = new System.Windows.Forms.RadioButton();
			this.textBoxConnection = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(12, 15);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(60, 16);
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(80, 12);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(300, 21);
			// 
			// radioButtonAccess
			// 
			this.radioButtonAccess.Checked = true;
			this.radioButtonAccess.Location = new System.Drawing.Point(12, 45);
			this.radioButtonAccess.Name = "radioButtonAccess";
			this.radioButtonAccess.Size = new System.Drawing.Size(400, 20);
			this.radioButtonAccess.Text = "Access database file";
			// 
			// textBoxFile
			// 
			this.textBoxFile.Location = new System.Drawing.Point(30, 68);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(350, 21);
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(386, 67);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(30, 23);
			this.buttonBrowse.Text = "...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// radioButtonODBC
			// 
			this.radioButtonODBC.Location = new System.Drawing.Point(12, 100);
			this.radioButtonODBC.Name = "radioButtonODBC";
			this.radioButtonODBC.Size = new System.Drawing.Size(400, 20);
			this.radioButtonODBC.Text = "MySQL database, ODBC connection string";
			// 
			// textBoxConnection
			// 
			this.textBoxConnection.Location = new System.Drawing.Point(30, 123);
			this.textBoxConnection.Name = "textBoxConnection";
			this.textBoxConnection.Size = new System.Drawing.Size(386, 21);
			this.textBoxConnection.Text = "Provider=MSDASQL;Driver={MySQL ODBC 8.0 Unicode Driver};Server=localhost;Port=3306;Database=;Uid=;Pwd=";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(260, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(341, 160);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// DatabaseWizard
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(430, 195);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelName, this.textBoxName, this.radioButtonAccess,
				this.textBoxFile, this.buttonBrowse, this.radioButtonODBC, this.textBoxConnection, this.buttonOK, this.buttonCancel });
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatabaseWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add database";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The database registered, open, or null when the user cancels.
		/// </summary>
		public Database Open(Databases databases)
		{
			this.databases = databases;
			return ShowDialog() == DialogResult.OK ? database : null;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			string fileName = Dialogs.SelectFile("Access databases (*.mdb)|*.mdb|All files (*.*)|*.*");
			if (fileName != null)
			{
				textBoxFile.Text = fileName;
				// Picking a file also switches the choice to the file option.
				radioButtonAccess.Checked = true;
			}
		}

		/// <summary>
		/// A name that is empty or already used, or a database that does not open, keeps the dialog open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string name = textBoxName.Text.Trim();
			// The name is trimmed before both the empty test and the lookup in databases.
			if (name.Length == 0 || databases[name] != null)
			{
				Dialogs.Warning("Please enter a name that no other database has.");
				return;
			}
			Database candidate = new Database();
			candidate.DatabaseName = name;
			candidate.DataProvider = radioButtonAccess.Checked ? DataConversion.DataSourceFormat.Access : DataConversion.DataSourceFormat.OleDb;
			// The file path is put into DataConverter.AccessTemplate, while the other option takes
			// the connection string exactly as typed.
			candidate.cnstring = radioButtonAccess.Checked ? string.Format(DataConversion.DataConverter.AccessTemplate, textBoxFile.Text) : textBoxConnection.Text;
			new DBConnectionsManager().Open(candidate);
			// If Open leaves candidate.cn null, the candidate is dropped and the dialog stays
			// open.
			if (candidate.cn == null)
				return;
			database = candidate;
			DialogResult = DialogResult.OK;
		}
	}
}
