// Stands in for DevExpress BarDockStyle (not served): named as the WinForms DockStyle the bar takes.
namespace DevExpress.XtraBars
{
	public enum BarDockStyle { None, Top }
}
