/*
 * Modal window that shows, through OpenStatisticsBox, the rows recorded under "Unsubscribe" for
 * one message. Its button is enabled only when rows exist and opens UnsubscribeDlg for the same
 * message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
namespace Responder
{
	public class UnsubscribeStatisticsDlg : Common.DialogBase
	{

		private OpenStatisticsBox OpenStatisticsBox;
		private System.Windows.Forms.Button buttonUnsubscribe;
		private System.ComponentModel.Container components = null;
		public int MessageID;

		public UnsubscribeStatisticsDlg()
		{
			InitializeComponent();
		}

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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UnsubscribeStatisticsDlg));
			this.OpenStatisticsBox = new OpenStatisticsBox();
			this.buttonUnsubscribe = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// OpenStatisticsBox
			// 
			this.OpenStatisticsBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OpenStatisticsBox.Location = new System.Drawing.Point(0, 0);
			this.OpenStatisticsBox.Name = "OpenStatisticsBox";
			this.OpenStatisticsBox.Size = new System.Drawing.Size(896, 285);
			this.OpenStatisticsBox.TabIndex = 0;
			// 
			// buttonUnsubscribe
			// 
			this.buttonUnsubscribe.Enabled = false;
			this.buttonUnsubscribe.Location = new System.Drawing.Point(248, 257);
			this.buttonUnsubscribe.Name = "buttonUnsubscribe";
			this.buttonUnsubscribe.Size = new System.Drawing.Size(174, 24);
			this.buttonUnsubscribe.TabIndex = 1;
			this.buttonUnsubscribe.Text = "Unsubscribe from Contact lists";
			this.buttonUnsubscribe.Click += new System.EventHandler(this.buttonUnsubscribe_Click);
			// 
			// UnsubscribeStatisticsDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(896, 285);
			this.Controls.Add(this.buttonUnsubscribe);
			this.Controls.Add(this.OpenStatisticsBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UnsubscribeStatisticsDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Unsubscribes Statistics";
			this.ResumeLayout(false);

		}
		#endregion


  
		public void Open(int messageID)
		{
			MessageID=messageID;
            // Bind must fill Table before the row count check below.
            OpenStatisticsBox.Bind(messageID, "Unsubscribe");
			if(OpenStatisticsBox.Table.Rows.Count>0)
				buttonUnsubscribe.Enabled=true;
			this.ShowDialog();
		}

		private void buttonUnsubscribe_Click(object sender, System.EventArgs e)
		{
			UnsubscribeDlg dlg=new UnsubscribeDlg();
			// "Unsubscribe" is non-empty, so GetLinkEmailList takes its link-report branch for
			// that string.
			dlg.Open(MessageID,"Unsubscribe");
		}
	}
}
