using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Lets the user choose, for each field of a FieldMappings, the column of a table that holds it: one line per field
	/// (a required one marked *) with the table's columns to choose from. A choice is written into the mapping's
	/// TableField at once ("" for none).
	/// </summary>
	public class MappingBox : UserControl
	{
		private FieldMappings fieldMappings;

		public MappingBox()
		{
			AutoScroll = true;
			BorderStyle = BorderStyle.Fixed3D;
			Name = "MappingBox";
			Size = new Size(468, 130);
		}

		/// <summary>
		/// A field keeps its column where the table has it; otherwise it takes the column of the same name, if any.
		/// </summary>
		public void Open(FieldMappings fieldMappings, List<string> fields)
		{
			this.fieldMappings = fieldMappings;
			SuspendLayout();
			Controls.Clear();
			int top = 4;
			foreach (FieldMapping mapping in fieldMappings)
			{
				Label label = new Label();
				label.Text = mapping.Name + (mapping.Required ? " *" : "");
				label.Bounds = new Rectangle(4, top + 3, 140, 16);
				ComboBox comboBox = new ComboBox();
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBox.Bounds = new Rectangle(150, top, 280, 21);
				comboBox.Items.Add("");
				comboBox.Items.AddRange(fields.ToArray());
				string column = "";
				foreach (string field in fields)
				{
					if (field == mapping.TableField || column.Length == 0 && string.Equals(field, mapping.Name, StringComparison.OrdinalIgnoreCase))
						column = field;
				}
				mapping.TableField = column;
				comboBox.SelectedItem = column;
				comboBox.Tag = mapping;
				comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
				Controls.Add(label);
				Controls.Add(comboBox);
				top += 26;
			}
			ResumeLayout();
		}

		/// <summary>
		/// True when every required field has its column; otherwise the user is told which one has none.
		/// </summary>
		public new bool Validate()
		{
			foreach (FieldMapping mapping in fieldMappings)
			{
				if (mapping.Required && mapping.TableField.Length == 0)
				{
					Dialogs.Warning("Please choose the column that holds " + mapping.Name + ".");
					return false;
				}
			}
			return true;
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox = (ComboBox)sender;
			((FieldMapping)comboBox.Tag).TableField = (string)comboBox.SelectedItem;
		}
	}
}
