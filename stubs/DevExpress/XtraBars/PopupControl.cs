// Stands in for DevExpress PopupControl (not served): the base of the popups a button can drop down.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
	public class PopupControl : Component
	{
	}
}
