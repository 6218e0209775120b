// Stands in for Outlook's _Application interface (COM): its session, and Quit.
using System;

namespace Outlook
{
	public interface _Application
	{
		NameSpace Session { get; }
		void Quit();
	}
}
