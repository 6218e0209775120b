// Stands in for Excel's Application interface (COM, as tlbimp shapes it): `new Application()` makes an ApplicationClass.
using System;
using System.Runtime.InteropServices;

namespace Excel
{
	[ComImport, Guid("e498749f-3c42-246d-50b1-5c81c101d988"), CoClass(typeof(ApplicationClass))]
	public interface Application : _Application
	{
	}
}
