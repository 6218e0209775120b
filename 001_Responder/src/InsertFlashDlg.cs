/*
 * Asks for a Flash (.swf) movie, either as a file on disk or as an internet address, and returns
 * the checked result through the public FileName and IsDisk fields. The radio buttons change the
 * label, clear the text box and enable Browse only for disk input. Browse fills the text box from
 * a file picker. OK checks the text for the chosen mode and only then sets DialogResult.OK and
 * closes, so callers should read the fields only after that result.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Responder {
	/// <summary>
	/// Interaface for inserting flash file into HTML document
	/// </summary>
	public class InsertFlashDlg : Common.DialogBase {
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.Button OKBtn;
		/// <summary>
		/// Set only by a successful OK: a full disk path or an absolute URI.
		/// </summary>
		public string FileName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox LocationgroupBox;
		private System.Windows.Forms.RadioButton InternetradioBtn;
		private System.Windows.Forms.RadioButton DiskradioBtn;
		private System.Windows.Forms.Button BrowseBtn;
		/// <summary>
		/// True for a disk file, false for an address; meaningful only when the dialog returned OK.
		/// </summary>
		public bool IsDisk;
		private System.Windows.Forms.TextBox InsFlashTextBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InsertFlashDlg() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InsertFlashDlg));
			this.CancelBtn = new System.Windows.Forms.Button();
			this.OKBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.InsFlashTextBox = new System.Windows.Forms.TextBox();
			this.BrowseBtn = new System.Windows.Forms.Button();
			this.LocationgroupBox = new System.Windows.Forms.GroupBox();
			this.DiskradioBtn = new System.Windows.Forms.RadioButton();
			this.InternetradioBtn = new System.Windows.Forms.RadioButton();
			this.LocationgroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(186, 135);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 24);
			this.CancelBtn.TabIndex = 5;
			this.CancelBtn.Text = "&Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(110, 135);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(75, 24);
			this.OKBtn.TabIndex = 4;
			this.OKBtn.Text = "&OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(111, 17);
			this.label1.TabIndex = 5;
			this.label1.Text = "Input SWF file name:";
			// 
			// InsFlashTextBox
			// 
			this.InsFlashTextBox.Location = new System.Drawing.Point(11, 26);
			this.InsFlashTextBox.Name = "InsFlashTextBox";
			this.InsFlashTextBox.Size = new System.Drawing.Size(280, 21);
			this.InsFlashTextBox.TabIndex = 0;
			this.InsFlashTextBox.Text = "";
			this.InsFlashTextBox.WordWrap = false;
			// 
			// BrowseBtn
			// 
			this.BrowseBtn.Location = new System.Drawing.Point(294, 24);
			this.BrowseBtn.Name = "BrowseBtn";
			this.BrowseBtn.Size = new System.Drawing.Size(69, 23);
			this.BrowseBtn.TabIndex = 1;
			this.BrowseBtn.Text = "&Browse";
			this.BrowseBtn.Click += new System.EventHandler(this.BrowseBtn_Click);
			// 
			// LocationgroupBox
			// 
			this.LocationgroupBox.Controls.Add(this.DiskradioBtn);
			this.LocationgroupBox.Controls.Add(this.InternetradioBtn);
			this.LocationgroupBox.Location = new System.Drawing.Point(11, 50);
			this.LocationgroupBox.Name = "LocationgroupBox";
			this.LocationgroupBox.Size = new System.Drawing.Size(126, 77);
			this.LocationgroupBox.TabIndex = 2;
			this.LocationgroupBox.TabStop = false;
			this.LocationgroupBox.Text = "File location";
			// 
			// DiskradioBtn
			// 
			this.DiskradioBtn.Checked = true;
			this.DiskradioBtn.Location = new System.Drawing.Point(24, 46);
			this.DiskradioBtn.Name = "DiskradioBtn";
			this.DiskradioBtn.Size = new System.Drawing.Size(73, 20);
			this.DiskradioBtn.TabIndex = 3;
			this.DiskradioBtn.TabStop = true;
			this.DiskradioBtn.Text = "Disk";
			this.DiskradioBtn.CheckedChanged += new System.EventHandler(this.DiskradioBtn_CheckedChanged);
			// 
			// InternetradioBtn
			// 
			this.InternetradioBtn.Location = new System.Drawing.Point(24, 20);
			this.InternetradioBtn.Name = "InternetradioBtn";
			this.InternetradioBtn.Size = new System.Drawing.Size(73, 20);
			this.InternetradioBtn.TabIndex = 2;
			this.InternetradioBtn.Text = "Internet";
			this.InternetradioBtn.CheckedChanged += new System.EventHandler(this.InternetradioBtn_CheckedChanged);
			// 
			// InsertFlashDlg
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(370, 164);
			this.Controls.Add(this.LocationgroupBox);
			this.Controls.Add(this.BrowseBtn);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.InsFlashTextBox);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "InsertFlashDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Flash object location";
			this.Load += new System.EventHandler(this.FlashForm_Load);
			this.LocationgroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FlashForm_Load(object sender, System.EventArgs e) {
			InsFlashTextBox.Select();
		}

		private void BrowseBtn_Click(object sender, System.EventArgs e) {
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Flash file(*.swf)|*.swf";
			string currentDir = Environment.CurrentDirectory;
			dlg.InitialDirectory = currentDir;
			dlg.Multiselect = false;

			DialogResult result = dlg.ShowDialog( Owner );
			if ( result == DialogResult.OK) {
				InsFlashTextBox.Text = dlg.FileName;
			}
		}

		private void InternetradioBtn_CheckedChanged(object sender, System.EventArgs e) {
			label1.Text = "Input address with SWF extention (include full URL):";
			if (InternetradioBtn.Checked) {
				BrowseBtn.Enabled = false;
			}
			else {
				BrowseBtn.Enabled = true;
			}
			InsFlashTextBox.Text = "";
			InsFlashTextBox.Select();

		}

		private void DiskradioBtn_CheckedChanged(object sender, System.EventArgs e) {
			label1.Text = "Input SWF file name:";
			// Both radio handlers run this same test, so whichever one fires leaves Browse enabled
			// only in disk mode.
			if (InternetradioBtn.Checked) {
				BrowseBtn.Enabled = false;
			}
			else {
				BrowseBtn.Enabled = true;
			}

			InsFlashTextBox.Text = "";
			InsFlashTextBox.Select();
		}


		private void OKBtn_Click(object sender, System.EventArgs e) {
			// validate file location and type
			if (DiskradioBtn.Checked) {
				// The path must be non-empty and must exist; otherwise the invalid-location
				// warning shows and the dialog stays open.
				if ( InsFlashTextBox.Text != null && InsFlashTextBox.Text.Length != 0 && File.Exists(InsFlashTextBox.Text)) {
					FileInfo file = new FileInfo ( InsFlashTextBox.Text ) ;
					// The extension passes in any case, as the Browse filter matches it.
					if (string.Compare(file.Extension, ".swf", true) == 0) {
						FileName = InsFlashTextBox.Text;
						IsDisk = true;
					}
					else {
						MessageBox.Show(this,"Specifed file location is not flash file. Select file with SWF extention!","Attention", MessageBoxButtons.OK,MessageBoxIcon.Warning );
						InsFlashTextBox.Select();
						return;
					}

				}
				else {
					MessageBox.Show(this,"Invalid file location!","Attention", MessageBoxButtons.OK,MessageBoxIcon.Warning );
					InsFlashTextBox.Select();
					return;
				}
			}
			else {

				UriBuilder builder;
				try {
					builder = new UriBuilder(InsFlashTextBox.Text);
				}
				catch (Exception ex) {
					Common.ExMgr.Error(ex);
					InsFlashTextBox.Select();
					return;
				}

				if (builder.Uri.AbsoluteUri.IndexOf(".swf") != -1) {
					FileName = builder.Uri.AbsoluteUri;
					IsDisk = false;
				}
				else {
					MessageBox.Show(this,"Address must end with SWF extention!","Attention", MessageBoxButtons.OK,MessageBoxIcon.Warning );
					InsFlashTextBox.Select();
					return;
				}

			}
		
			// Reached only after one branch has stored FileName and IsDisk, since every failure
			// path returned early.
			DialogResult = DialogResult.OK;
			this.Close();
			
		}

		private void CancelBtn_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
			this.Close();

		}
	}
}
