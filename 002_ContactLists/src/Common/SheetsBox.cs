using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Excel;
using System.Data.OleDb;



namespace Common
{
	/// <summary>
	/// Summary description for SheetsBox.
	/// </summary>
	public class SheetsBox : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		public SheetsBox()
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SheetsBox));
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.AutoArrange = false;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.StateImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // columnHeaderName
            // 
            resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            // 
            // SheetsBox
            // 
            this.Controls.Add(this.listView);
            resources.ApplyResources(this, "$this");
            this.Name = "SheetsBox";
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Null when nothing is selected. MultiSelect is off, so there is at most one selected
        /// item.
        /// </summary>
        public string SelectedSheetName
        {
            get
            {
                if (listView.SelectedItems.Count > 0) return listView.SelectedItems[0].Text;
                else return null;
            }
        }

        /// <summary>
        /// Lists every worksheet by name in collection order. The first one is preselected, so
        /// SelectedSheetName is non-null whenever the workbook has a sheet. BeginUpdate and
        /// EndUpdate hold back redraw while the list fills.
        /// </summary>
        public void Open(Excel.Sheets worksheets)
        {
            Clear();
            listView.BeginUpdate();
            foreach (Excel.Worksheet sheet in worksheets)
            {
                ListViewItem oitem = new ListViewItem(sheet.Name);
                // Index 0 is the only image that InitializeComponent registers in imageList.
                oitem.StateImageIndex = 0;
                listView.Items.Add(oitem);
            }
            if (listView.Items.Count > 0) listView.Items[0].Selected  =true;
            listView.EndUpdate();
        }
       
        public void Clear()
        {
            listView.Items.Clear();
        }

        private void listView_DoubleClick(object sender, System.EventArgs e)
        {
        }

        
	}
}
