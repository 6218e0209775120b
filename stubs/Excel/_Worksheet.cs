// Stands in for Excel's _Worksheet interface (COM): a sheet's name and cells.
using System;

namespace Excel
{
	public interface _Worksheet
	{
		string Name { get; set; }
		Range Cells { get; }
	}
}
