// Stands in for Excel's Range (COM): cells of a sheet from a top left cell, and the cell at a row and column counted from it
// (from 1); a cell past the used ones is empty (Value2 null), as in Excel.
using System;
using System.Collections.Generic;

namespace Excel
{
	public class Range
	{
		readonly List<object[]> rows;
		readonly int row, column;

		internal Range(List<object[]> rows, int row, int column)
		{
			this.rows = rows;
			this.row = row;
			this.column = column;
		}

		public object this[object RowIndex, object ColumnIndex]
		{
			get { return new Range(rows, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1); }
		}

		public object Value2
		{
			get
			{
				if (row > rows.Count || column > rows[row - 1].Length) return null;
				return rows[row - 1][column - 1];
			}
		}
	}
}
