// Stands in for DevExpress NavigatorButtonsTextLocation (not served).
namespace DevExpress.XtraEditors
{
	public enum NavigatorButtonsTextLocation { Center }
}
