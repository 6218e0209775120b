using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace ContactLists.Import
{
	/// <summary>
	/// Summary description for MapFieldsBox.
	/// </summary>
	public class MapFieldsBox : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbURL;
        private System.Windows.Forms.ComboBox cbName;
        private System.Windows.Forms.ComboBox cbEmail;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MapFieldsBox()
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
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbURL = new System.Windows.Forms.ComboBox();
            this.cbName = new System.Windows.Forms.ComboBox();
            this.cbEmail = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.Location = new System.Drawing.Point(8, 110);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(160, 21);
            this.cbStatus.TabIndex = 29;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Subscription status  field";
            // 
            // cbURL
            // 
            this.cbURL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbURL.Items.AddRange(new object[] {
            "\"\""});
            this.cbURL.Location = new System.Drawing.Point(8, 154);
            this.cbURL.Name = "cbURL";
            this.cbURL.Size = new System.Drawing.Size(160, 21);
            this.cbURL.TabIndex = 25;
            // 
            // cbName
            // 
            this.cbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbName.Items.AddRange(new object[] {
            "\"\""});
            this.cbName.Location = new System.Drawing.Point(6, 62);
            this.cbName.Name = "cbName";
            this.cbName.Size = new System.Drawing.Size(160, 21);
            this.cbName.TabIndex = 24;
            // 
            // cbEmail
            // 
            this.cbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmail.Location = new System.Drawing.Point(6, 18);
            this.cbEmail.Name = "cbEmail";
            this.cbEmail.Size = new System.Drawing.Size(160, 21);
            this.cbEmail.TabIndex = 23;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "Email field (Required)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Name field";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 28;
            this.label5.Text = "Url field";
            // 
            // MapFieldsBox
            // 
            this.Controls.Add(this.cbStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbURL);
            this.Controls.Add(this.cbName);
            this.Controls.Add(this.cbEmail);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Name = "MapFieldsBox";
            this.Size = new System.Drawing.Size(350, 378);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Resets all four mappings. Name, URL and status get an empty first entry so they can be
        /// left unmapped. Email gets none because the user must map it.
        /// </summary>
        public void Init()
        {
            cbEmail.Items.Clear();
            cbName.Items.Clear();
            cbURL.Items.Clear();
            cbStatus.Items.Clear();

            // Cleared before the blank entries are added, so no earlier choice carries over.
            cbEmail.Text = cbName.Text = cbURL.Text = cbStatus.Text = "";

            cbName.Items.Add("");
            cbURL.Items.Add("");
            cbStatus.Items.Add("");

        }
	}
}
