/*
 * Shows a set of Excel worksheets in two stacked panes: a list of sheet names above and the chosen
 * sheet's content below. Open clears both panes and fills the upper one. Choosing a name there
 * finds the worksheet with that name and opens it in the lower pane. Resizing the control keeps
 * the upper pane at half its height.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Common
{
	public class ExcelExplorerBox : System.Windows.Forms.UserControl
	{
		public SheetsBox sheetsBox;
		private System.Windows.Forms.Splitter splitter1;
		public SheetBox sheetBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Kept from Open so that a later selection can look up the worksheet object by its name.
		/// </summary>
		private Excel.Sheets	worksheets;

		public ExcelExplorerBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			sheetsBox.listView.SelectedIndexChanged += new EventHandler(SelectedSheetChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelExplorerBox));
			this.sheetsBox = new Common.SheetsBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.sheetBox = new Common.SheetBox();
			this.SuspendLayout();
			// 
			// sheetsBox
			// 
			resources.ApplyResources(this.sheetsBox, "sheetsBox");
			this.sheetsBox.Name = "sheetsBox";
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// sheetBox
			// 
			resources.ApplyResources(this.sheetBox, "sheetBox");
			this.sheetBox.Name = "sheetBox";
			// 
			// ExcelExplorerBox
			// 
			this.Controls.Add(this.sheetBox);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.sheetsBox);
			resources.ApplyResources(this, "$this");
			this.Name = "ExcelExplorerBox";
			this.Resize += new System.EventHandler(this.DatabaseExplorerBox_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		public void Open(Excel.Sheets worksheets)
		{
			Clear();

			this.worksheets = worksheets;
			sheetsBox.Open(worksheets);
		}

		public void Clear()
		{
			sheetsBox.Clear();
			sheetBox.Clear();
		}

		private void SelectedSheetChanged(object sender, EventArgs e)
		{
			if (sheetsBox.listView.SelectedItems.Count > 0)
			{
				// Names must match exactly and case-sensitively; only the first match is opened,
				// then the search stops.
				foreach (Excel.Worksheet worksheet in worksheets)
				{
					if (((Excel._Worksheet) worksheet).Name.Equals(sheetsBox.SelectedSheetName))
					{
						sheetBox.Open(worksheet);
						break;
					}
				}
			}
		}

		private void DatabaseExplorerBox_Resize(object sender, EventArgs e)
		{
			// Only the height changes; for example, a control 400 pixels high gets a
			// 200-pixel-high sheet list.
			sheetsBox.Size = new Size(sheetsBox.Size.Width, Size.Height / 2);
		}
	}
}
