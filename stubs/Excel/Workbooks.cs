// Stands in for Excel's Workbooks collection (COM): Open reads a workbook file (.xls or .xlsx) whole.
using System;

namespace Excel
{
	public class Workbooks
	{
		/// <summary>
		/// Only the file name counts: the workbook is read, never written, whatever the other arguments say.
		/// </summary>
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru)
		{
			return new Workbook(Filename);
		}
	}
}
