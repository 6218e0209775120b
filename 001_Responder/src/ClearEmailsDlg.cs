/*
 * Asks for a date and deletes stored emails received before it. Open keeps the Emails table and
 * shows the dialog modally; OK passes the picked date to Emails.Clear, and Cancel closes without
 * changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Summary description for ClearEmailsDlg.
	/// </summary>
	public class ClearEmailsDlg : Common.DialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonChancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.MonthCalendar monthCalendar;
		private System.ComponentModel.Container components = null;

		Emails emails;

		public ClearEmailsDlg()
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
            this.label1 = new System.Windows.Forms.Label();
            this.buttonChancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(162, 17);
            this.label1.TabIndex = 41;
            this.label1.Text = "Clear messages received earlier";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonChancel
            // 
            this.buttonChancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonChancel.Location = new System.Drawing.Point(172, 191);
            this.buttonChancel.Name = "buttonChancel";
            this.buttonChancel.TabIndex = 1;
            this.buttonChancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(94, 191);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "Ok";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // monthCalendar
            // 
            this.monthCalendar.Location = new System.Drawing.Point(20, 25);
            this.monthCalendar.MaxSelectionCount = 1;
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.TabIndex = 42;
            // 
            // ClearEmailsDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(265, 222);
            this.Controls.Add(this.monthCalendar);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonChancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "ClearEmailsDlg";
            this.Text = "Clear emails";
            this.ResumeLayout(false);

		}
		#endregion

		#region Open

		public void Open(Emails emails)
		{
			this.emails = emails;
            this.ShowDialog();
		}

		#endregion

		#region Events processing

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// With MaxSelectionCount 1, SelectionStart is the single picked day at midnight.
			// Picking the 10th deletes rows dated before the 10th and keeps that day's rows.
			emails.Clear(this.monthCalendar.SelectionStart); 
            }

		#endregion
	}
}
