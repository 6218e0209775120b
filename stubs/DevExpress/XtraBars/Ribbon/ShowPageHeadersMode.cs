// Stands in for DevExpress ShowPageHeadersMode (not served).
namespace DevExpress.XtraBars.Ribbon
{
	public enum ShowPageHeadersMode { Default, Show }
}
