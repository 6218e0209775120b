/*
 * Wizard dialog that exports the contact list currently selected in a ListsManager to an Excel
 * file. Open asks for the file name first and then shows the wizard on its Progress step, where Do
 * fills the destination from the selected list and calls Export. Export hands the list's recordset
 * to a DataConverter and subscribes to its events, which drive the progress bar and finally
 * re-enable the Finish button. Do dispatches each entry into a step and each Next or Prev by the
 * current tab name, and Cancel asks a running converter to stop.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;	
using DevExpress.XtraEditors;
using DataConversion;

namespace ContactLists.Export.Excel
{
	public class ExcelExportWizard : Common.WizardBaseOld
	{
		private System.Windows.Forms.TabPage tabPageProgress;
		private System.Windows.Forms.TextBox textBoxSheetName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage tabPageSelectTable;
		private ProgressBox progressBox;
		private System.Windows.Forms.TabPage tabPage1;
		private SelectFieldsBox selectFieldsBox;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public static Common.Databases Databases;
		public bool IsImportExcel;

		/// <summary>
		/// Set when the converter reports completion.
		/// </summary>
		public bool threadIsExecuted;
		/// <summary>
		/// Running progress position, built up from the converter's progress events.
		/// </summary>
		private int value;
		DataConverter converter;
		private ADODB.Recordset rs;
		DataSource destination;
		private ListsManager ListManager;

		public ExcelExportWizard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			tabsHelper = new Common.TabsHelperOld(this, tabControl ,panel);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabPageSelectTable = new System.Windows.Forms.TabPage();
			this.textBoxSheetName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPageProgress = new System.Windows.Forms.TabPage();
			this.progressBox = new ContactLists.ProgressBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.selectFieldsBox = new ContactLists.SelectFieldsBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.tabPageSelectTable.SuspendLayout();
			this.tabPageProgress.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(256, 13);
			this.buttonNext.Size = new System.Drawing.Size(75, 21);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Location = new System.Drawing.Point(182, 13);
			this.buttonPrev.Size = new System.Drawing.Size(75, 21);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(339, 12);
			this.buttonCancel.Size = new System.Drawing.Size(75, 21);
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelStep
			// 
			this.labelStep.Size = new System.Drawing.Size(297, 14);
			// 
			// panel
			// 
			this.panel.Location = new System.Drawing.Point(0, 54);
			this.panel.Size = new System.Drawing.Size(408, 278);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageSelectTable);
			this.tabControl.Controls.Add(this.tabPageProgress);
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Size = new System.Drawing.Size(408, 278);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(25, 22);
			this.labelDescription.Size = new System.Drawing.Size(284, 24);
			// 
			// panelButtons
			// 
			this.panelButtons.Location = new System.Drawing.Point(0, 332);
			this.panelButtons.Size = new System.Drawing.Size(408, 44);
			// 
			// tabPageSelectTable
			// 
			this.tabPageSelectTable.Controls.Add(this.textBoxSheetName);
			this.tabPageSelectTable.Controls.Add(this.label2);
			this.tabPageSelectTable.Location = new System.Drawing.Point(4, 22);
			this.tabPageSelectTable.Name = "tabPageSelectTable";
			this.tabPageSelectTable.Size = new System.Drawing.Size(400, 252);
			this.tabPageSelectTable.TabIndex = 1;
			this.tabPageSelectTable.Text = "CreateSheet";
			// 
			// textBoxSheetName
			// 
			this.textBoxSheetName.Location = new System.Drawing.Point(10, 22);
			this.textBoxSheetName.Name = "textBoxSheetName";
			this.textBoxSheetName.Size = new System.Drawing.Size(270, 20);
			this.textBoxSheetName.TabIndex = 32;
			this.textBoxSheetName.Text = "Sheet1";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label2.Location = new System.Drawing.Point(8, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 13);
			this.label2.TabIndex = 33;
			this.label2.Text = "Sheet name";
			// 
			// tabPageProgress
			// 
			this.tabPageProgress.Controls.Add(this.progressBox);
			this.tabPageProgress.Location = new System.Drawing.Point(4, 22);
			this.tabPageProgress.Name = "tabPageProgress";
			this.tabPageProgress.Size = new System.Drawing.Size(400, 252);
			this.tabPageProgress.TabIndex = 2;
			this.tabPageProgress.Text = "Progress";
			// 
			// progressBox
			// 
			this.progressBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.progressBox.Location = new System.Drawing.Point(4, 32);
			this.progressBox.Maximum = 100;
			this.progressBox.MaximumTS = 100;
			this.progressBox.Name = "progressBox";
			this.progressBox.Size = new System.Drawing.Size(370, 63);
			this.progressBox.StatusTS = "Progress";
			this.progressBox.TabIndex = 0;
			this.progressBox.Value = 0;
			this.progressBox.ValueTS = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.selectFieldsBox);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(400, 252);
			this.tabPage1.TabIndex = 3;
			this.tabPage1.Text = "tabPage1";
			// 
			// selectFieldsBox
			// 
			this.selectFieldsBox.Enabled = false;
			this.selectFieldsBox.Location = new System.Drawing.Point(53, 44);
			this.selectFieldsBox.Name = "selectFieldsBox";
			this.selectFieldsBox.Size = new System.Drawing.Size(296, 152);
			this.selectFieldsBox.TabIndex = 52;
			this.selectFieldsBox.Visible = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Enabled = false;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Location = new System.Drawing.Point(51, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 13);
			this.label1.TabIndex = 53;
			this.label1.Text = "Select Exported Fields";
			this.label1.Visible = false;
			// 
			// ExcelExportWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(408, 376);
			this.Name = "ExcelExportWizard";
			this.Text = "Excel Export Wizard";
			this.panel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.tabPageSelectTable.ResumeLayout(false);
			this.tabPageSelectTable.PerformLayout();
			this.tabPageProgress.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the manager that later supplies the selected list name, and creates a new
		/// destination on every call. Only a confirmed file choice sets the destination file and
		/// shows the modal wizard; otherwise Cancel is returned and no form is shown.
		/// </summary>
		public DialogResult Open(ListsManager ListManager)
		{
			this.ListManager = ListManager;
			this.destination = new DataSource();
			System.Windows.Forms.SaveFileDialog Dialog = new System.Windows.Forms.SaveFileDialog ();
			Dialog.Filter = "Excel file (*.xls)|*.xls|(*.xlsx)|*.xlsx" ; 
			if (DialogResult.OK == Dialog.ShowDialog(StaticLists.MainForm))
			{
				destination.Name = Dialog.FileName;
				this.Go("Progress");
				return this.ShowDialog(ContactLists.StaticLists.MainForm);
			}
			return DialogResult.Cancel;
		}
		protected override void Do(ActionType actionType) 
		{
            try
            {
                // Each step is chosen by the current tab's name. ActionType.None marks entry into
                // a step, and Next and Prev come from the navigation buttons.
                switch (tabsHelper.curTabName)
                {
                    case "CreateSheet":
                        switch (actionType)
                        {
                            case ActionType.Prev:
                                break;
                            case ActionType.None:
                                labelStep.Text = "Specify sheet name";
                                labelDescription.Text = "";
                                this.buttonPrev.Enabled = true;
                                selectFieldsBox.Bind(List.ExportTableViewInfo);
                                this.textBoxSheetName.Select();
                                break;
                            case ActionType.Next:
                                // After the warning, an empty sheet name keeps the wizard on this
                                // step.
                                if (textBoxSheetName.Text.Length == 0)
                                {
                                    Common.Dialogs.ThreadSafeWarning(this, "Please enter sheet name");
                                    return;
                                }
                                this.Go("Progress");
                                break;
                        }

                        break;
                    case "Progress":
                        switch (actionType)
                        {
                            case ActionType.None:
                                labelStep.Text = "Exporting";
                                labelDescription.Text = "";
                                progressBox.labelStatus.Text = "Exporting";
                                // The selected list's name is used both to look the list up in
                                // Export and as the destination table name.
                                destination.ListName = this.ListManager.SelectedListName;
                                destination.TableName = this.ListManager.SelectedListName;
                                
                                try
                                {
                                    // Next is relabelled as Finish, and both navigation buttons
                                    // stay disabled until OnPrgsCompleted enables Next again.
                                    buttonNext.Text = Common.WizardBaseOld.FinishText;
                                    buttonNext.Enabled = false;
                                    this.buttonPrev.Enabled = false;
                                    this.Export();
                                }
                                catch (Exception e)
                                {
                                    Common.ExMgr.Error(e);
                                }
                                break;
                            case ActionType.Next:
                                // Once the export has completed, Finish closes the wizard with OK,
                                // and Open returns that result to its caller.
                                DialogResult = DialogResult.OK;
                                Close();
                                break;
                            case ActionType.Prev:
                                this.Go("Import");
                                break;
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                Common.ExMgr.Error(e);
            }
		}
		public void Export()
		{
			try
			{
				// The list is looked up by the name that Do sets, so the None case of the Progress
				// step has to run before Export.
				rs = ListsManager.Lists[destination.ListName].GetRecordset();
				converter = new DataConverter();				
				converter.Destination = destination;
				// The handlers are attached before ExportToExcel so that the initial range, each
				// progress step and the completion all reach the progress box.
				converter.Error += new ErrorHandler(this.OnConverterError);							
				converter.InitProgress += new InitProgressHandler(this.OnInitPrgs);								
				converter.Progress += new ProgressEventHandler(this.OnPrgs);												
				converter.ProgressCompleted += new ProgressCompletedHandler(this.OnPrgsCompleted);

				converter.ExportToExcel(rs);	
			}
			catch(Exception ex)
			{
				// Failures here are reported with Alert and not rethrown, so the handlers in Do
				// never see them.
				Common.ExMgr.Alert(ex);
			}
		}
		private void OnConverterError(object sender, ErrorArgs args)
		{
			System.Windows.Forms.MessageBox.Show(args.Message, "Error", 
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Error);
		}

		/// <summary>
		/// Resets the running value to the start of the range and sets the bar's maximum, for
		/// example Min 0 and Max 200.
		/// </summary>
		private void OnInitPrgs(object sender, InitProgressEventArgs args)
		{
			progressBox.Value = value = args.Min;
			progressBox.Maximum = args.Max;
			
		}

		private void OnPrgs(object sender, ProgressEventArgs args)
		{
			// Counter is added to the running total, so with Min 0 two events of 50 each put the
			// bar at 100.
			value +=args.Counter;
			progressBox.Value=value;
		}

		private void OnPrgsCompleted(object sender, System.EventArgs args)
		{
			
				progressBox.labelStatus.Text = "Export is completed";
				// Re-enabling Next lets the user finish with OK only after the converter reports
				// completion.
				buttonNext.Enabled = true;
				threadIsExecuted=true;
				
				Common.Tools.GarbageCollect();
			
		}
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Before Export has run there is no converter, so Cancel then does nothing here.
			if(converter!=null)
				converter.CancelConvertion();				
		}
	}
}
