/*
 * Edits a SchedulerTask's TimeInterval as whole days and hours. Bind reads the interval into the
 * two fields and must come before Save, which writes them back.
 */
using System;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// The interval of a follow-up message: days and hours after the lead's last message.
	/// </summary>
	public class SchedulerTaskBox : UserControl
	{
		private Label labelAfter;
		private NumericUpDown numericDays;
		private Label labelDays;
		private NumericUpDown numericHours;
		private Label labelHours;

		private SchedulerTask task;

		public SchedulerTaskBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.labelAfter = new System.Windows.Forms.Label();
			this.numericDays = new System.Windows.Forms.NumericUpDown();
			this.labelDays = new System.Windows.Forms.Label();
			this.numericHours = new System.Windows.Forms.NumericUpDown();
			this.labelHours = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericHours)).BeginInit();
			this.SuspendLayout();
			// 
			// labelAfter
			// 
			this.labelAfter.AutoSize = true;
			this.labelAfter.Location = new System.Drawing.Point(8, 10);
			this.labelAfter.Name = "labelAfter";
			this.labelAfter.Text = "Send after";
			// 
			// numericDays
			// 
			this.numericDays.Location = new System.Drawing.Point(80, 8);
			this.numericDays.Maximum = new decimal(new int[] { 3650, 0, 0, 0 });
			this.numericDays.Name = "numericDays";
			this.numericDays.Size = new System.Drawing.Size(60, 21);
			this.numericDays.TabIndex = 0;
			// 
			// labelDays
			// 
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(146, 10);
			this.labelDays.Name = "labelDays";
			this.labelDays.Text = "days";
			// 
			// numericHours
			// 
			this.numericHours.Location = new System.Drawing.Point(80, 40);
			this.numericHours.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
			this.numericHours.Name = "numericHours";
			this.numericHours.Size = new System.Drawing.Size(60, 21);
			this.numericHours.TabIndex = 1;
			// 
			// labelHours
			// 
			this.labelHours.AutoSize = true;
			this.labelHours.Location = new System.Drawing.Point(146, 42);
			this.labelHours.Name = "labelHours";
			this.labelHours.Text = "hours";
			// 
			// SchedulerTaskBox
			// 
			this.Controls.Add(this.labelAfter);
			this.Controls.Add(this.numericDays);
			this.Controls.Add(this.labelDays);
			this.Controls.Add(this.numericHours);
			this.Controls.Add(this.labelHours);
			this.Name = "SchedulerTaskBox";
			this.Size = new System.Drawing.Size(282, 86);
			((System.ComponentModel.ISupportInitialize)(this.numericDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericHours)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void Bind(SchedulerTask task)
		{
			this.task = task;
			// Days above the field's maximum of 3650 show as 3650, and minutes and seconds are
			// dropped. Save can therefore shorten an interval: 1 day 2 h 30 min comes back as 1
			// day 2 h.
			numericDays.Value = Math.Min(task.TimeInterval.Days, numericDays.Maximum);
			numericHours.Value = task.TimeInterval.Hours;
		}

		public void Save()
		{
			task.TimeInterval = new TimeSpan((int)numericDays.Value, (int)numericHours.Value, 0, 0);
		}
	}
}
