// Stands in for DevExpress ButtonPredefines (not served).
namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Combo }
}
