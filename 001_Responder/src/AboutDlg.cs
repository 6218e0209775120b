/*
 * Shows an About dialog whose designer-built labels are filled at construction with the product
 * version, the edition name read from m and the runtime version. Its buttons and links hand off to
 * m and Tools. The Register button appears only while registration is not recorded. OK closes the
 * dialog, and each link opens its target through Tools.ShellExecute.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Common;

namespace Responder
{
	/// <summary>
	/// Summary description for AboutDlg.
	/// </summary>
	public class AboutDlg : Common.DialogBase
	{
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Label labelEdition;
		private System.Windows.Forms.Label labelNetVersion;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			labelVersion.Text = "Version " + Application.ProductVersion;
			labelEdition.Text = m.EditionName;
			// Appends rather than assigns, so the designer text "Net Framework: " stays as a
			// prefix; runtime 4.0.30319.42000 shows as "Net Framework: 4.0.30319.42000".
			labelNetVersion.Text += System.Environment.Version.ToString();

			// m.Registration.Registered is read only here, so registering while the dialog is open
			// leaves the button visible until the dialog is rebuilt.
			buttonRegister.Visible = !m.Registration.Registered;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutDlg));
			this.OkBtn = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.labelEdition = new System.Windows.Forms.Label();
			this.labelNetVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// OkBtn
			// 
			this.OkBtn.BackColor = System.Drawing.SystemColors.Control;
			this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.OkBtn.Location = new System.Drawing.Point(212, 186);
			this.OkBtn.Name = "OkBtn";
			this.OkBtn.Size = new System.Drawing.Size(72, 24);
			this.OkBtn.TabIndex = 0;
			this.OkBtn.Text = "OK";
			this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabel1.LinkColor = System.Drawing.Color.Navy;
			this.linkLabel1.Location = new System.Drawing.Point(14, 144);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(167, 17);
			this.linkLabel1.TabIndex = 3;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "http://www.vendor.example";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// linkLabel2
			// 
			this.linkLabel2.AutoSize = true;
			this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.linkLabel2.LinkColor = System.Drawing.Color.Navy;
			this.linkLabel2.Location = new System.Drawing.Point(14, 158);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(153, 17);
			this.linkLabel2.TabIndex = 6;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "support@vendor.example";
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(14, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(92, 50);
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.labelName.Location = new System.Drawing.Point(14, 72);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(153, 19);
			this.labelName.TabIndex = 9;
			this.labelName.Text = "Email Auto Responder";
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(14, 108);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(41, 17);
			this.labelVersion.TabIndex = 12;
			this.labelVersion.Text = "Version";
			// 
			// buttonRegister
			// 
			this.buttonRegister.BackColor = System.Drawing.SystemColors.Control;
			this.buttonRegister.Location = new System.Drawing.Point(136, 186);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(72, 24);
			this.buttonRegister.TabIndex = 15;
			this.buttonRegister.Text = "Register";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// labelEdition
			// 
			this.labelEdition.AutoSize = true;
			this.labelEdition.Location = new System.Drawing.Point(14, 92);
			this.labelEdition.Name = "labelEdition";
			this.labelEdition.Size = new System.Drawing.Size(86, 17);
			this.labelEdition.TabIndex = 16;
			this.labelEdition.Text = "Eterprise Edition";
			// 
			// labelNetVersion
			// 
			this.labelNetVersion.AutoSize = true;
			this.labelNetVersion.Location = new System.Drawing.Point(14, 124);
			this.labelNetVersion.Name = "labelNetVersion";
			this.labelNetVersion.Size = new System.Drawing.Size(88, 17);
			this.labelNetVersion.TabIndex = 17;
			this.labelNetVersion.Text = "Net Framework: ";
			// 
			// AboutDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(290, 214);
			this.Controls.Add(this.labelNetVersion);
			this.Controls.Add(this.labelEdition);
			this.Controls.Add(this.buttonRegister);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.linkLabel2);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.OkBtn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AboutDlg";
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Tools.ShellExecute(m.HomePage);
		}

		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Prefixing "mailto:" makes the shell open a mail message addressed to m.SupportEmail
			// instead of treating the address as a path.
			Tools.ShellExecute("mailto:"+m.SupportEmail);
		}

		private void buttonRegister_Click(object sender, System.EventArgs e)
		{					
			m.Register();			
		}
	}
}
