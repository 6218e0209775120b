// Stands in for DevExpress ColumnView (not served): puts its columns in the grid and reports the focused row (its index among the shown rows) and the row's data.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
	public class ColumnView : BaseView
	{
		private GridColumnCollection columns;
		private int focusedRowHandle = -1;

		public event FocusedRowChangedEventHandler FocusedRowChanged;

		public ColumnView()
		{
			columns = new GridColumnCollection(this);
		}

		public GridColumnCollection Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// Negative while no row is focused. Setting a handle that is no row leaves the focus where it is.
		/// </summary>
		public int FocusedRowHandle
		{
			get { return focusedRowHandle; }
			set
			{
				if (Grid == null || value < 0 || value >= Grid.Rows.Count)
				{
					return;
				}
				foreach (DataGridViewCell cell in Grid.Rows[value].Cells)
				{
					if (cell.Visible)
					{
						Grid.CurrentCell = cell;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The data item (a DataRowView for a table) shown in the row, or null when there is no such row.
		/// </summary>
		public object GetRow(int rowHandle)
		{
			if (Grid == null || rowHandle < 0 || rowHandle >= Grid.Rows.Count)
			{
				return null;
			}
			return Grid.Rows[rowHandle].DataBoundItem;
		}

		internal override void OnAttach()
		{
			Grid.AutoGenerateColumns = false;
			ShowColumns();
			Grid.CurrentCellChanged += new EventHandler(Grid_CurrentCellChanged);
			Grid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(Grid_CurrentCellChanged);
		}

		internal void ShowColumns()
		{
			if (Grid == null)
			{
				return;
			}
			foreach (GridColumn column in columns)
			{
				if (!Grid.Columns.Contains(column.Column))
				{
					Grid.Columns.Add(column.Column);
				}
			}
		}

		private void Grid_CurrentCellChanged(object sender, EventArgs e)
		{
			int rowHandle = Grid.CurrentCell == null ? -1 : Grid.CurrentCell.RowIndex;
			// Rows are reported only while every row has data: removing a bound row, the grid moves the focus onto the row after it while it still holds the removed row, and back without an event once that row is gone, so the focus is checked again then.
			if (rowHandle != focusedRowHandle && (rowHandle < 0 || GetRow(Grid.Rows.Count - 1) != null))
			{
				int prevFocusedRowHandle = focusedRowHandle;
				focusedRowHandle = rowHandle;
				if (FocusedRowChanged != null)
				{
					FocusedRowChanged(this, new FocusedRowChangedEventArgs(prevFocusedRowHandle, rowHandle));
				}
			}
		}
	}
}
