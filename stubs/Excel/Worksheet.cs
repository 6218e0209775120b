// Stands in for Excel's Worksheet (COM): a sheet's name and the values of its cells as the workbook file holds them.
using System;
using System.Collections.Generic;

namespace Excel
{
	public class Worksheet : _Worksheet
	{
		readonly Range cells;

		internal Worksheet(string name, List<object[]> rows)
		{
			Name = name;
			cells = new Range(rows, 1, 1);
		}

		public string Name { get; set; }
		public Range Cells { get { return cells; } }
	}
}
