// Stands in for DevExpress ToolTipIconType (not served).
namespace DevExpress.Utils
{
	public enum ToolTipIconType { None }
}
