// Stands in for DevExpress OptionsColumn (not served): whether a column sorts on a header click and shows its caption.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		private GridColumn column;
		private DefaultBoolean allowSort = DefaultBoolean.Default;
		private bool showCaption = true;

		internal OptionsColumn(GridColumn column)
		{
			this.column = column;
		}

		public DefaultBoolean AllowSort
		{
			get { return allowSort; }
			set
			{
				allowSort = value;
				column.Column.SortMode = value == DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
			}
		}

		public bool ShowCaption
		{
			get { return showCaption; }
			set
			{
				showCaption = value;
				column.UpdateHeader();
			}
		}
	}
}
