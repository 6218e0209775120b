/*
 * Lets the user choose where a subscription change applies, and UnsubscriptionType and
 * UnsubscriptionValue read that choice back. Open refills the combo box with list names and resets
 * the choice to all lists. The combo box stays enabled only while another button is checked.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Responder
{
	/// <summary>
	/// Where a subscription change applies: all contact lists, one list, or one campaign, whose name is UnsubscriptionValue.
	/// </summary>
	public class SubscriptionFromBox : UserControl
	{
		public enum UnsubscriptionTypeEnum { Global, Campaign, Lists }

		private RadioButton radioButtonGlobal;
		private RadioButton radioButtonLists;
		private RadioButton radioButtonCampaign;
		private ComboBox comboBoxValue;

		public SubscriptionFromBox()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.radioButtonGlobal = new RadioButton();
			this.radioButtonLists = new RadioButton();
			this.radioButtonCampaign = new RadioButton();
			this.comboBoxValue = new ComboBox();
			this.SuspendLayout();
			// 
			// radioButtonGlobal
			// 
			this.radioButtonGlobal.Location = new System.Drawing.Point(0, 0);
			this.radioButtonGlobal.Name = "radioButtonGlobal";
			this.radioButtonGlobal.Size = new System.Drawing.Size(90, 22);
			this.radioButtonGlobal.Text = "All lists";
			this.radioButtonGlobal.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonLists
			// 
			this.radioButtonLists.Location = new System.Drawing.Point(0, 25);
			this.radioButtonLists.Name = "radioButtonLists";
			this.radioButtonLists.Size = new System.Drawing.Size(90, 22);
			this.radioButtonLists.Text = "List";
			// 
			// radioButtonCampaign
			// 
			this.radioButtonCampaign.Location = new System.Drawing.Point(0, 50);
			this.radioButtonCampaign.Name = "radioButtonCampaign";
			this.radioButtonCampaign.Size = new System.Drawing.Size(90, 22);
			this.radioButtonCampaign.Text = "Campaign";
			// 
			// comboBoxValue
			// 
			this.comboBoxValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboBoxValue.Location = new System.Drawing.Point(95, 25);
			this.comboBoxValue.Name = "comboBoxValue";
			this.comboBoxValue.Size = new System.Drawing.Size(130, 21);
			// 
			// SubscriptionFromBox
			// 
			this.Controls.Add(this.comboBoxValue);
			this.Controls.Add(this.radioButtonCampaign);
			this.Controls.Add(this.radioButtonLists);
			this.Controls.Add(this.radioButtonGlobal);
			this.Name = "SubscriptionFromBox";
			this.Size = new System.Drawing.Size(230, 75);
			this.ResumeLayout(false);
		}
		#endregion

		public UnsubscriptionTypeEnum UnsubscriptionType
		{
			get
			{
				if (radioButtonLists.Checked) return UnsubscriptionTypeEnum.Lists;
				if (radioButtonCampaign.Checked) return UnsubscriptionTypeEnum.Campaign;
				return UnsubscriptionTypeEnum.Global;
			}
		}

		public string UnsubscriptionValue
		{
			get { return comboBoxValue.Text; }
		}

		/// <summary>
		/// Starts at all lists, and offers the lists of the open contacts database by name.
		/// </summary>
		public void Open()
		{
			comboBoxValue.Items.Clear();
			if (ContactLists.Lists.cn != null && ContactLists.Lists.cn.State != 0)
			{
				foreach (DataRow row in Common.Data.DBTools.GetDataTable(ContactLists.Lists.cn, "SELECT Name FROM Lists").Rows)
				{
					comboBoxValue.Items.Add(row["Name"]);
				}
			}
			// If Global was already checked, this raises no CheckedChanged, so the combo box is
			// disabled explicitly below.
			radioButtonGlobal.Checked = true;
			comboBoxValue.Enabled = false;
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Only Global is wired to this handler, yet it runs both when Global is checked and
			// when another button unchecks it.
			comboBoxValue.Enabled = !radioButtonGlobal.Checked;
		}
	}
}
