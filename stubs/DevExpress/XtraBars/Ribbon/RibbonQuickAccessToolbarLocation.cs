// Stands in for DevExpress RibbonQuickAccessToolbarLocation (not served).
namespace DevExpress.XtraBars.Ribbon
{
	public enum RibbonQuickAccessToolbarLocation { Default, Below }
}
