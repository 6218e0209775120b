/*
 * Modal dialog that takes every address the tracking service lists for a message and link and
 * marks it unsubscribed in the local contact database. The marking applies either to all lists or
 * to one chosen list. Open stores the IDs and shows the dialog. The OK handler fetches the
 * addresses, updates each one, reports the whole list back to the service and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using ADODB;
using ContactLists;

namespace Responder
{
	public class UnsubscribeDlg : Common.DialogBase
	{
		private SubscriptionFromBox subscriptionFromBox;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by Open and read by the OK handler, so Open must run first.
		/// </summary>
		private int MessageID;
		private String Link;
		public UnsubscribeDlg()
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
			this.subscriptionFromBox = new SubscriptionFromBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// subscriptionFromBox
			// 
			this.subscriptionFromBox.Location = new System.Drawing.Point(14, 10);
			this.subscriptionFromBox.Name = "subscriptionFromBox";
			this.subscriptionFromBox.Size = new System.Drawing.Size(326, 76);
			this.subscriptionFromBox.TabIndex = 0;
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(188, 94);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(264, 94);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// UnsubscribeDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(378, 125);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.subscriptionFromBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UnsubscribeDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Unsubscribe from Contact lists";
			this.ResumeLayout(false);

		}
		#endregion
		public void Open(int messageID, String link)
		{
			MessageID=messageID; 
			Link=link;
			this.subscriptionFromBox.Open();
			this.ShowDialog();
		}
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
            string[] emailList = m.TrackProxy.GetLinkEmailList(MessageID, Link);
			// The return value of Unsubscribe is ignored, so the whole list is confirmed even when
			// some updates fail.
			for (int i=0;i<emailList.Length;i++)
				Unsubscribe(emailList[i],false,subscriptionFromBox.UnsubscriptionType,subscriptionFromBox.UnsubscriptionValue);        
			m.TrackProxy.ConfirmUnsubscribedEmails(MessageID,emailList);
			Close();

		}
		/// <summary>
		/// Builds an UPDATE on ContactLists.Lists.cn with status written as its text form and
		/// single quotes doubled, so the address a'b becomes a''b. Global matches every row with
		/// that email, while Lists also filters on ListName. Returns false on an exception or any
		/// other enum value.
		/// </summary>
		public bool Unsubscribe(string address, bool status, SubscriptionFromBox.UnsubscriptionTypeEnum unsubscriptionType, string ListName)
		{
			RecordsetClass rs = null;
			switch(unsubscriptionType)
			{
				case SubscriptionFromBox.UnsubscriptionTypeEnum.Global:
					try
					{
						rs=new RecordsetClass();
						rs.Open("UPDATE Addresses SET SubscriptionStatus = "+status+" WHERE Email = '"+address.Trim().Replace("'","''")+"'",ContactLists.Lists.cn,CursorTypeEnum.adOpenKeyset,LockTypeEnum.adLockOptimistic,0);
						return (true);
					}

					catch(Exception ex)
					{
						return (false);
					}
				case SubscriptionFromBox.UnsubscriptionTypeEnum.Lists:
					try
					{
						rs=new RecordsetClass();
						string sql="UPDATE Addresses SET SubscriptionStatus = "+status+" WHERE Email = '"+address.Trim().Replace("'","''")+"' and ListName = '" +ListName.Trim().Replace("'","''")+"'";
						rs.Open(sql,ContactLists.Lists.cn,CursorTypeEnum.adOpenKeyset,LockTypeEnum.adLockOptimistic,0);
						return (true);
					}

					catch(Exception ex)
					{
						return (false);
					}
			}
			return (false);
		}

	}
}
