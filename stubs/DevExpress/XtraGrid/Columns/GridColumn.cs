// Stands in for DevExpress GridColumn (not served): a column of a grid view, shown as a DataGridView column bound to its field.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn : Component
	{
		internal DataGridViewTextBoxColumn Column = new DataGridViewTextBoxColumn();
		private string caption = "";
		private OptionsColumn optionsColumn;

		public GridColumn()
		{
			Column.Tag = this;
			optionsColumn = new OptionsColumn(this);
		}

		public RepositoryItem ColumnEdit { get; set; }

		public ColumnSortMode SortMode { get; set; }

		public string Name
		{
			get { return Column.Name; }
			set { Column.Name = value; }
		}

		public string FieldName
		{
			get { return Column.DataPropertyName; }
			set
			{
				Column.DataPropertyName = value;
				UpdateHeader();
			}
		}

		/// <summary>
		/// The header text; an empty caption shows the field name.
		/// </summary>
		public string Caption
		{
			get { return caption; }
			set
			{
				caption = value ?? "";
				UpdateHeader();
			}
		}

		public bool Visible
		{
			get { return Column.Visible; }
			set { Column.Visible = value; }
		}

		/// <summary>
		/// Columns share the grid's width in proportion to their widths.
		/// </summary>
		public int Width
		{
			get { return (int)Column.FillWeight; }
			set { Column.FillWeight = Math.Max(1, value); }
		}

		public OptionsColumn OptionsColumn
		{
			get { return optionsColumn; }
		}

		internal void UpdateHeader()
		{
			Column.HeaderText = !optionsColumn.ShowCaption ? "" : caption.Length > 0 ? caption : FieldName;
		}
	}
}
