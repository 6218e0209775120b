// Stands in for DevExpress BarButtonStyle (not served).
namespace DevExpress.XtraBars
{
	public enum BarButtonStyle { Default, DropDown }
}
