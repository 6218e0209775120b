/*
 * Open copies the condition's field and word into the controls and shows the dialog modally.
 * buttonOK_Click writes them back into that same Condition object before the OK result closes the
 * dialog, so Cancel leaves the condition unchanged.
 */
using System;
using System.Windows.Forms;
using Common;

namespace Responder
{
	/// <summary>
	/// Changes a condition that ConditionWizard made: the mail field (m.EmailFields) and the word
	/// that field must contain.
	/// </summary>
	public class ConditionDlg : DialogBase
	{
		private Label labelField;
		private ComboBox comboBoxField;
		private Label labelWord;
		private TextBox textBoxWord;
		private Button buttonOK;
		private Button buttonCancel;

		private Condition condition;

		public ConditionDlg()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelField = new System.Windows.Forms.Label();
			this.comboBoxField = new System.Windows.Forms.ComboBox();
			this.labelWord = new System.Windows.Forms.Label();
			this.textBoxWord = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelField
			// 
			this.labelField.Location = new System.Drawing.Point(12, 15);
			this.labelField.Name = "labelField";
			this.labelField.Size = new System.Drawing.Size(100, 16);
			this.labelField.Text = "Message field:";
			// 
			// comboBoxField
			// 
			this.comboBoxField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxField.Items.AddRange(m.EmailFields);
			this.comboBoxField.Location = new System.Drawing.Point(116, 12);
			this.comboBoxField.Name = "comboBoxField";
			this.comboBoxField.Size = new System.Drawing.Size(196, 21);
			// 
			// labelWord
			// 
			this.labelWord.Location = new System.Drawing.Point(12, 45);
			this.labelWord.Name = "labelWord";
			this.labelWord.Size = new System.Drawing.Size(100, 16);
			this.labelWord.Text = "contains:";
			// 
			// textBoxWord
			// 
			this.textBoxWord.Location = new System.Drawing.Point(116, 42);
			this.textBoxWord.Name = "textBoxWord";
			this.textBoxWord.Size = new System.Drawing.Size(196, 21);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(156, 76);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(237, 76);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			// 
			// ConditionDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 110);
			this.Controls.Add(this.labelField);
			this.Controls.Add(this.comboBoxField);
			this.Controls.Add(this.labelWord);
			this.Controls.Add(this.textBoxWord);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "ConditionDlg";
			this.Text = "Condition";
			this.ResumeLayout(false);
		}
		#endregion

		public DialogResult Open(Condition condition)
		{
			this.condition = condition;
			comboBoxField.SelectedItem = condition.field;
			textBoxWord.Text = condition.word;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The Condition passed to Open is changed directly, so the caller sees the new values
			// without copying them back.
			condition.field = (string)comboBoxField.SelectedItem;
			condition.word = textBoxWord.Text;
		}
	}
}
