using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ContactLists.Import.Db
{
	/// <summary>
	/// Summary description for TextFormatBox.
	/// </summary>
	public class TextFormatBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These controls are public so the owning form reads the chosen text format straight from
		/// them.
		/// </summary>
		public System.Windows.Forms.TextBox QualText;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.RadioButton RBtnTab;
		public System.Windows.Forms.TextBox OtherSep;
		public System.Windows.Forms.RadioButton RadioBtComma;
		public System.Windows.Forms.RadioButton RBtnOther;
		/// <summary>
		/// Checked in InitializeComponent, so semicolon is the preselected field separator.
		/// </summary>
		public System.Windows.Forms.RadioButton RadioBtSemi;
		public System.Windows.Forms.RadioButton RadioBtSpace;
		/// <summary>
		/// Sits in groupBox2 together with QualText and FirstColNameCheck, apart from the separator
		/// choices in groupBox1.
		/// </summary>
		public System.Windows.Forms.CheckBox HaveQcheck;
		public System.Windows.Forms.CheckBox FirstColNameCheck;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TextFormatBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextFormatBox));
            this.QualText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RBtnTab = new System.Windows.Forms.RadioButton();
            this.OtherSep = new System.Windows.Forms.TextBox();
            this.RadioBtComma = new System.Windows.Forms.RadioButton();
            this.RBtnOther = new System.Windows.Forms.RadioButton();
            this.RadioBtSemi = new System.Windows.Forms.RadioButton();
            this.RadioBtSpace = new System.Windows.Forms.RadioButton();
            this.HaveQcheck = new System.Windows.Forms.CheckBox();
            this.FirstColNameCheck = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // QualText
            // 
            this.QualText.AccessibleDescription = null;
            this.QualText.AccessibleName = null;
            resources.ApplyResources(this.QualText, "QualText");
            this.QualText.BackgroundImage = null;
            this.QualText.Font = null;
            this.QualText.Name = "QualText";
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.RBtnTab);
            this.groupBox1.Controls.Add(this.OtherSep);
            this.groupBox1.Controls.Add(this.RadioBtComma);
            this.groupBox1.Controls.Add(this.RBtnOther);
            this.groupBox1.Controls.Add(this.RadioBtSemi);
            this.groupBox1.Controls.Add(this.RadioBtSpace);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // RBtnTab
            // 
            this.RBtnTab.AccessibleDescription = null;
            this.RBtnTab.AccessibleName = null;
            resources.ApplyResources(this.RBtnTab, "RBtnTab");
            this.RBtnTab.BackgroundImage = null;
            this.RBtnTab.Font = null;
            this.RBtnTab.Name = "RBtnTab";
            // 
            // OtherSep
            // 
            this.OtherSep.AccessibleDescription = null;
            this.OtherSep.AccessibleName = null;
            resources.ApplyResources(this.OtherSep, "OtherSep");
            this.OtherSep.BackgroundImage = null;
            this.OtherSep.Font = null;
            this.OtherSep.Name = "OtherSep";
            // 
            // RadioBtComma
            // 
            this.RadioBtComma.AccessibleDescription = null;
            this.RadioBtComma.AccessibleName = null;
            resources.ApplyResources(this.RadioBtComma, "RadioBtComma");
            this.RadioBtComma.BackgroundImage = null;
            this.RadioBtComma.Font = null;
            this.RadioBtComma.Name = "RadioBtComma";
            // 
            // RBtnOther
            // 
            this.RBtnOther.AccessibleDescription = null;
            this.RBtnOther.AccessibleName = null;
            resources.ApplyResources(this.RBtnOther, "RBtnOther");
            this.RBtnOther.BackgroundImage = null;
            this.RBtnOther.Font = null;
            this.RBtnOther.Name = "RBtnOther";
            // 
            // RadioBtSemi
            // 
            this.RadioBtSemi.AccessibleDescription = null;
            this.RadioBtSemi.AccessibleName = null;
            resources.ApplyResources(this.RadioBtSemi, "RadioBtSemi");
            this.RadioBtSemi.BackgroundImage = null;
            this.RadioBtSemi.Checked = true;
            this.RadioBtSemi.Font = null;
            this.RadioBtSemi.Name = "RadioBtSemi";
            this.RadioBtSemi.TabStop = true;
            // 
            // RadioBtSpace
            // 
            this.RadioBtSpace.AccessibleDescription = null;
            this.RadioBtSpace.AccessibleName = null;
            resources.ApplyResources(this.RadioBtSpace, "RadioBtSpace");
            this.RadioBtSpace.BackgroundImage = null;
            this.RadioBtSpace.Font = null;
            this.RadioBtSpace.Name = "RadioBtSpace";
            // 
            // HaveQcheck
            // 
            this.HaveQcheck.AccessibleDescription = null;
            this.HaveQcheck.AccessibleName = null;
            resources.ApplyResources(this.HaveQcheck, "HaveQcheck");
            this.HaveQcheck.BackgroundImage = null;
            this.HaveQcheck.Font = null;
            this.HaveQcheck.Name = "HaveQcheck";
            // 
            // FirstColNameCheck
            // 
            this.FirstColNameCheck.AccessibleDescription = null;
            this.FirstColNameCheck.AccessibleName = null;
            resources.ApplyResources(this.FirstColNameCheck, "FirstColNameCheck");
            this.FirstColNameCheck.BackgroundImage = null;
            this.FirstColNameCheck.Font = null;
            this.FirstColNameCheck.Name = "FirstColNameCheck";
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.QualText);
            this.groupBox2.Controls.Add(this.HaveQcheck);
            this.groupBox2.Controls.Add(this.FirstColNameCheck);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // TextFormatBox
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "TextFormatBox";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
