// Stands in for DevExpress BarItemVisibility (not served).
namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never }
}
