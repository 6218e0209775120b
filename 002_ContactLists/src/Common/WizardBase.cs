using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Base of the wizards. The derived wizard puts one page per step into xtraTabControl; the
	/// page whose Text is the step name is shown in panel under the header (labelStep,
	/// labelDescription), above Back, Next and Cancel. Go(name) shows a page, and every step is
	/// handed to the wizard's own Do.
	/// </summary>
	public class WizardBase : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// The three steps Do is called with: a page was entered (Go), Next was pressed, Back was
		/// pressed.
		/// </summary>
		public enum ActionType { Open, Next, Prev }

		public const string NextText = "Next >";
		public const string FinishText = "Finish";

		protected Button buttonNext;
		protected Button buttonPrev;
		protected Button buttonCancel;
		protected Label labelStep;
		protected Label labelDescription;
		protected Panel panel;
		protected Panel panelButtons;
		protected DevExpress.XtraTab.XtraTabControl xtraTabControl;
		protected TabsHelper tabsHelper;
		private Panel panelHeader;

		public WizardBase()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panelHeader = new System.Windows.Forms.Panel();
			this.labelStep = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonPrev = new System.Windows.Forms.Button();
			this.buttonNext = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelHeader.SuspendLayout();
			this.panel.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.Color.White;
			this.panelHeader.Controls.Add(this.labelStep);
			this.panelHeader.Controls.Add(this.labelDescription);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(458, 58);
			// 
			// labelStep
			// 
			this.labelStep.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelStep.Location = new System.Drawing.Point(12, 8);
			this.labelStep.Name = "labelStep";
			this.labelStep.Size = new System.Drawing.Size(420, 14);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(25, 24);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(420, 28);
			// 
			// panel
			// 
			this.panel.Controls.Add(this.xtraTabControl);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Name = "panel";
			// 
			// xtraTabControl
			// 
			this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraTabControl.Name = "xtraTabControl";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonPrev);
			this.panelButtons.Controls.Add(this.buttonNext);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(458, 48);
			// 
			// buttonPrev
			// 
			this.buttonPrev.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonPrev.Location = new System.Drawing.Point(200, 13);
			this.buttonPrev.Name = "buttonPrev";
			this.buttonPrev.Size = new System.Drawing.Size(75, 23);
			this.buttonPrev.Text = "< Back";
			this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonNext.Location = new System.Drawing.Point(281, 13);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(75, 23);
			this.buttonNext.Text = NextText;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.Location = new System.Drawing.Point(370, 13);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// WizardBase
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(458, 295);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.panelHeader);
			this.Controls.Add(this.panelButtons);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.panelHeader.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Handles a step of the current page (tabsHelper.curTabName); the wizards override it.
		/// </summary>
		protected virtual void Do(ActionType actionType)
		{
		}

		/// <summary>
		/// Shows the page named tabName and lets the wizard fill it in (ActionType.Open).
		/// </summary>
		protected void Go(string tabName)
		{
			tabsHelper.Go(tabName);
			Do(ActionType.Open);
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			Do(ActionType.Next);
		}

		private void buttonPrev_Click(object sender, EventArgs e)
		{
			Do(ActionType.Prev);
		}
	}
}
