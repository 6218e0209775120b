namespace Common
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Data;
    using ADODB;
    using Excel;

	/// <summary>
	/// Summary description for SheetBox.
	/// </summary>
	public class SheetBox : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        public System.Windows.Forms.DataGrid dataGrid;
        public DataTable dt = new DataTable();
        Excel.Worksheet sheet=null;
        RecordsetClass rs = new RecordsetClass();

        

		public SheetBox()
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
            this.dataGrid = new System.Windows.Forms.DataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.AllowDrop = true;
            this.dataGrid.AllowNavigation = false;
            this.dataGrid.AllowSorting = false;
            this.dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid.CaptionVisible = false;
            this.dataGrid.DataMember = "";
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.ReadOnly = true;
            this.dataGrid.RowHeaderWidth = 16;
            this.dataGrid.Size = new System.Drawing.Size(322, 265);
            this.dataGrid.TabIndex = 0;
            // 
            // SheetBox
            // 
            this.Controls.Add(this.dataGrid);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "TableBox";
            this.Size = new System.Drawing.Size(322, 265);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

		}
        #endregion
       


        //Abrindo a planilha
        public void Open(Excel.Worksheet sheet)
        {
            Clear();
            this.sheet = sheet;
            try
            {
                // Unbinds the previous table before the new one is attached.
                dataGrid.DataSource = null;
                dataGrid.DataSource = getExcelDataTable();
            }
            catch (Exception e) { ExMgr.Alert(e); }
        }

        /// <summary>
        /// Builds a fresh preview table from the sheet. Row 1 gives the column names, read left to
        /// right up to the first empty cell. Rows 2 to 24 give the data. Any failure is reported
        /// through ExMgr.Alert, and the table is returned as filled so far.
        /// </summary>
        public DataTable getExcelDataTable()
        {
            // The field dt is the table the grid shows, so Clear() empties what is on screen.
            dt = new DataTable();
            dt.Columns.Clear();

            int i=1, j=1, count=0;
            //primeiro os nomes dos campos
            try
            {
                while (((Excel._Worksheet)sheet).Cells[i, j] != null && ((Excel.Range)((Excel._Worksheet)sheet).Cells[i, j]).Value2 != null)
                {
                    dt.Columns.Add(Convert.ToString(((Excel.Range)((Excel._Worksheet)sheet).Cells[i, j]).Value2));
                    j++;
                    count++;
                    
                }
                // Set before the data rows are read because it bounds the row loop. It is 0 when
                // cell A1 is empty, and each preview row then has no cells.
                this.columnCount = count;
                //Agora as linhas 2 a 24
                i=2; 
                // The sheet's used range is not checked, so the preview always holds 23 rows (2
                // through 24), padded with empty strings past the last filled row.
                while (i<25)
                {
                    DataRow dr = dt.NewRow();
                    for (j = 1; j <= columnCount; j++)
                    {
                        if (((Excel._Worksheet)sheet).Cells[i, j] != null && ((Excel.Range)((Excel._Worksheet)sheet).Cells[i, j]).Value2 != null)
                        {
                            dr[j - 1] = Convert.ToString(((Excel.Range)((Excel._Worksheet)sheet).Cells[i, j]).Value2);
                        }
                        else
                        {
                            dr[j - 1] = "";
                        }
                    }
                    dt.Rows.Add(dr);
                    i++;
                    j = 1;
                }
                
            }
            catch (Exception e) { ExMgr.Alert(e); }

            return dt;
        }

       
        public void Clear()
        {
            dt.Clear();
            dt.Columns.Clear();
        }
        public int columnCount; 
	}
}
