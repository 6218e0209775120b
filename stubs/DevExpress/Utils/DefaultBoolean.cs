// Stands in for DevExpress DefaultBoolean (not served).
namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }
}
