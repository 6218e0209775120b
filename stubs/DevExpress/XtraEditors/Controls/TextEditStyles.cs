// Stands in for DevExpress TextEditStyles (not served).
namespace DevExpress.XtraEditors.Controls
{
	public enum TextEditStyles { Standard, DisableTextEditor }
}
