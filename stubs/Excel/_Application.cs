// Stands in for Excel's _Application interface (COM): its workbooks, and Quit.
using System;

namespace Excel
{
	public interface _Application
	{
		Workbooks Workbooks { get; }
		void Quit();
	}
}
