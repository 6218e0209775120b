/*
 * Modal dialog that lets the user show or hide table columns and change their order, then saves
 * the result. Bind copies each column's caption and visibility from a TableViewInfo into a checked
 * list and then blocks in ShowDialog. The move buttons swap neighbouring entries in the
 * TableViewInfo and in the list together, so both keep the same order. OK writes the check marks
 * back by index, calls Serialize and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Common;

namespace ContactLists
{
	/// <summary>
	/// ColumnEditor
	/// </summary>
	public class ColumnEditor : DevExpress.XtraEditors.XtraForm
	{
		private System.Windows.Forms.CheckedListBox checkedListBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton buttonMoveUp;
		private DevExpress.XtraEditors.SimpleButton buttonMoveDown;
		private DevExpress.XtraEditors.SimpleButton buttonOK;
		private System.Windows.Forms.ImageList imageList;
		private TableViewInfo tableViewInfo;
		/// <summary>
		/// Scratch copies of the two check states being swapped by the move handlers; they carry
		/// nothing from one click to the next.
		/// </summary>
		private bool checkedItem1;
		private bool checkedItem2;

		/// <summary>
		/// Constructor
		/// </summary>
		public ColumnEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnEditor));
			this.checkedListBox = new System.Windows.Forms.CheckedListBox();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.buttonMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.buttonMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// checkedListBox
			// 
			this.checkedListBox.CheckOnClick = true;
			resources.ApplyResources(this.checkedListBox, "checkedListBox");
			this.checkedListBox.Name = "checkedListBox";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			// 
			// buttonMoveUp
			// 
			this.buttonMoveUp.ImageIndex = 0;
			this.buttonMoveUp.ImageList = this.imageList;
			this.buttonMoveUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			resources.ApplyResources(this.buttonMoveUp, "buttonMoveUp");
			this.buttonMoveUp.Name = "buttonMoveUp";
			this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
			// 
			// buttonMoveDown
			// 
			this.buttonMoveDown.ImageIndex = 1;
			this.buttonMoveDown.ImageList = this.imageList;
			this.buttonMoveDown.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			resources.ApplyResources(this.buttonMoveDown, "buttonMoveDown");
			this.buttonMoveDown.Name = "buttonMoveDown";
			this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// ColumnEditor
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonMoveDown);
			this.Controls.Add(this.buttonMoveUp);
			this.Controls.Add(this.checkedListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColumnEditor";
			this.ResumeLayout(false);
		}
		#endregion

		#region public methods
		/// <summary>
		/// Bind
		/// </summary>
		public void Bind(TableViewInfo tableViewInfo)
		{
			this.tableViewInfo = tableViewInfo;
			for (int i = 0; i < tableViewInfo.Count; i++)
			{
				ColumnViewInfo item = tableViewInfo[i];
				checkedListBox.Items.Add(item.Caption, item.Visible);
			}

			// ShowDialog blocks here until the form closes, so Bind returns only after OK has
			// written back and serialized the choices.
			ShowDialog ();
		}
		#endregion

		#region event handling
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < checkedListBox.Items.Count; i++)
			{
				// Pairing by index works only because the move handlers keep the list and
				// tableViewInfo in the same order.
				tableViewInfo[i].Visible = checkedListBox.GetItemChecked(i);
			}
			tableViewInfo.Serialize();
			Close();
		}
		private void buttonMoveDown_Click(object sender, System.EventArgs e)
		{
			if (checkedListBox.SelectedItem == null)
			{
				return;
			}
			int index = checkedListBox.SelectedIndex;
			// The last item cannot move down. For example, with 5 columns, index 4 returns here,
			// while index 2 swaps with index 3 and the selection follows it to 3.
			if (index == checkedListBox.Items.Count-1)
			{
				return;
			}

			ColumnViewInfo temp = tableViewInfo[index+1];
			tableViewInfo[index+1] = tableViewInfo[index];
			tableViewInfo[index] = temp;

			// The check states are read before the items are replaced and set again afterwards, so
			// each flag stays with its caption.
			checkedItem1 = checkedListBox.GetItemChecked(index);
			checkedItem2 = checkedListBox.GetItemChecked(index+1);
			object item = checkedListBox.Items[index+1];

			checkedListBox.Items[index+1] = checkedListBox.Items[index];
			checkedListBox.Items[index] = item;
			checkedListBox.SetItemChecked(index+1, checkedItem1);
			checkedListBox.SetItemChecked(index, checkedItem2);

			checkedListBox.SetSelected(index+1, true);
		}

		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			if (checkedListBox.SelectedItem == null)
			{
				return;
			}
			int index = checkedListBox.SelectedIndex;
			// Index 0 cannot move up. For example, index 3 swaps with index 2 and the selection
			// follows it to 2.
			if (index <= 0)
			{
				return;
			}

			ColumnViewInfo temp = tableViewInfo[index-1];
			tableViewInfo[index-1] = tableViewInfo[index];
			tableViewInfo[index] = temp;

			checkedItem1 = checkedListBox.GetItemChecked(index);
			checkedItem2 = checkedListBox.GetItemChecked(index-1);
			object item = checkedListBox.Items[index-1];

			checkedListBox.Items[index-1] = checkedListBox.Items[index];
			checkedListBox.Items[index] = item;
			checkedListBox.SetItemChecked(index-1, checkedItem1);
			checkedListBox.SetItemChecked(index, checkedItem2);

			checkedListBox.SetSelected(index-1, true);
		}
		#endregion
		
	}
}
