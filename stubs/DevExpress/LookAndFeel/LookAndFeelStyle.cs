// Stands in for DevExpress LookAndFeelStyle (not served).
namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Skin }
}
