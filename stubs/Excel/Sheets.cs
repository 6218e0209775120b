// Stands in for Excel's Sheets collection (COM): the worksheets of a workbook, numbered from 1.
using System;
using System.Collections;

namespace Excel
{
	public class Sheets : IEnumerable
	{
		readonly ArrayList sheets = new ArrayList();

		internal void Add(Worksheet sheet)
		{
			sheets.Add(sheet);
		}

		public int Count { get { return sheets.Count; } }

		public object get_Item(object Index)
		{
			return sheets[Convert.ToInt32(Index) - 1];
		}

		public IEnumerator GetEnumerator()
		{
			return sheets.GetEnumerator();
		}
	}
}
