// Stands in for DevExpress ImageLocation (not served).
namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, MiddleCenter }
}
