// Stands in for Excel's _Workbook interface (COM): its worksheets, and Close.
using System;

namespace Excel
{
	public interface _Workbook
	{
		Sheets Worksheets { get; }
		void Close(object SaveChanges, object Filename, object RouteWorkbook);
	}
}
