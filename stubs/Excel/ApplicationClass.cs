// Stands in for Excel's Application coclass (COM): no Excel runs; its workbooks are files read by ExcelDataReader.
using System;

namespace Excel
{
	public class ApplicationClass : Application
	{
		readonly Workbooks workbooks = new Workbooks();

		public virtual Workbooks Workbooks { get { return workbooks; } }

		/// <summary>
		/// No Excel process was started, so there is none to end.
		/// </summary>
		public virtual void Quit()
		{
		}
	}
}
