/*
 * A user control for choosing which columns of a table view are shown and in what order. Bind
 * copies each column's caption and visibility into a checked list, so list row i matches
 * tableViewInfo[i]. The move buttons swap neighbouring entries in both the view and the list at
 * once to keep that match. Save writes each check state back to Visible by index and returns the
 * stored view. Bind has to run before Save or a move, since they all use the stored view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Common;

namespace ContactLists
{
	/// <summary>
	/// Summary description for SelectFieldsBox.
	/// </summary>
	public class SelectFieldsBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckedListBox checkedListBox;
		private System.Windows.Forms.ImageList imageList;
		private SimpleButton buttonMoveDown;
		private SimpleButton buttonMoveUp;
		private System.ComponentModel.IContainer components;

		private TableViewInfo tableViewInfo;
		/// <summary>
		/// checkedItem1 and checkedItem2 hold the check states of the two rows being swapped, only
		/// for the length of one click.
		/// </summary>
		private bool checkedItem1;
		private System.Windows.Forms.Panel panel1;
		private bool checkedItem2;

		/// <summary>
		/// Constructor for the SelectFieldsBox class.
		/// </summary>
		public SelectFieldsBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFieldsBox));
            this.checkedListBox = new System.Windows.Forms.CheckedListBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkedListBox
            // 
            this.checkedListBox.CheckOnClick = true;
            this.checkedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBox.IntegralHeight = false;
            this.checkedListBox.Location = new System.Drawing.Point(0, 0);
            this.checkedListBox.Name = "checkedListBox";
            this.checkedListBox.Size = new System.Drawing.Size(206, 246);
            this.checkedListBox.TabIndex = 4;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonMoveUp);
            this.panel1.Controls.Add(this.buttonMoveDown);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(206, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(28, 246);
            this.panel1.TabIndex = 7;
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.ImageIndex = 1;
            this.buttonMoveDown.ImageList = this.imageList;
            this.buttonMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.buttonMoveDown.Location = new System.Drawing.Point(2, 28);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(26, 24);
            this.buttonMoveDown.TabIndex = 7;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.ImageIndex = 0;
            this.buttonMoveUp.ImageList = this.imageList;
            this.buttonMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.buttonMoveUp.Location = new System.Drawing.Point(2, 2);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(26, 24);
            this.buttonMoveUp.TabIndex = 7;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // SelectFieldsBox
            // 
            this.Controls.Add(this.checkedListBox);
            this.Controls.Add(this.panel1);
            this.Name = "SelectFieldsBox";
            this.Size = new System.Drawing.Size(234, 246);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Binds the specified table with the control.
		/// </summary>
		public void Bind(TableViewInfo tableViewInfo)
		{
			this.tableViewInfo = tableViewInfo;
			// Clearing makes a repeated Bind replace the rows instead of appending to them.
			checkedListBox.Items.Clear();

			for(int i = 0; i < tableViewInfo.Count; i ++)
			{
				ColumnViewInfo columnViewInfo = tableViewInfo[i];
				checkedListBox.Items.Add(columnViewInfo.Caption, columnViewInfo.Visible);
			}
		}

		/// <summary>
		/// Saves changes in the selected fields.
		/// </summary>
        public TableViewInfo Save()
		{
			//Save 
			for(int i = 0; i < checkedListBox.Items.Count; i ++)
				tableViewInfo[i].Visible = checkedListBox.GetItemChecked(i);

            // The loop above pairs row i with column i, so it depends on the move buttons having
            // kept both orders matched.
            return tableViewInfo;
		}


		/// <summary>
		/// Example: with row 2 of 5 selected, entries 2 and 3 swap in the view and the list, and
		/// their check states swap with them. The selection then moves to row 3. On the last row
		/// nothing happens.
		/// </summary>
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			if(checkedListBox.SelectedItem==null)
				return;
              
			int oldPos = checkedListBox.SelectedIndex;
			if(oldPos == checkedListBox.Items.Count - 1)
				return;

			ColumnViewInfo columnViewInfo = tableViewInfo[oldPos + 1];
			tableViewInfo[oldPos + 1] = tableViewInfo[oldPos];
			tableViewInfo[oldPos] = columnViewInfo;

			// The check states are read before the items are swapped and set again afterwards, so
			// each state moves with its caption.
			checkedItem1 = checkedListBox.GetItemChecked(oldPos);
			checkedItem2 = checkedListBox.GetItemChecked(oldPos + 1);

			object item = checkedListBox.Items[oldPos + 1];
			checkedListBox.Items[oldPos + 1] = checkedListBox.Items[oldPos];
			checkedListBox.Items[oldPos] = item;
							  
			checkedListBox.SetItemChecked(oldPos + 1, checkedItem1);
			checkedListBox.SetItemChecked(oldPos, checkedItem2);
			  
			// Keeping the moved row selected lets repeated clicks carry it further.
			checkedListBox.SetSelected(oldPos + 1, true);
		}

		/// <summary>
		/// Mirror of the move down handler; the row at index 0 stays where it is.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{          
			if(checkedListBox.SelectedItem==null)
				return;

			int oldPos = checkedListBox.SelectedIndex;
			if(oldPos <= 0)
				return;
			  
			ColumnViewInfo columnViewInfo = tableViewInfo[oldPos - 1];
			tableViewInfo[oldPos - 1] = tableViewInfo[oldPos];
			tableViewInfo[oldPos] = columnViewInfo;
							  
			checkedItem1 = checkedListBox.GetItemChecked(oldPos);
			checkedItem2 = checkedListBox.GetItemChecked(oldPos - 1);
							  
			object item = checkedListBox.Items[oldPos - 1];
			checkedListBox.Items[oldPos - 1] = checkedListBox.Items[oldPos];
			checkedListBox.Items[oldPos] = item;
							  
			checkedListBox.SetItemChecked(oldPos - 1, checkedItem1);
			checkedListBox.SetItemChecked(oldPos, checkedItem2);
			  
			checkedListBox.SetSelected(oldPos - 1, true);
		}
	}
}
