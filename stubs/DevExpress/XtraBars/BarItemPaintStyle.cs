// Stands in for DevExpress BarItemPaintStyle (not served).
namespace DevExpress.XtraBars
{
	public enum BarItemPaintStyle { Standard, CaptionGlyph }
}
