// Stands in for DevExpress BarOptions (not served): the bar's customization options, kept; bars here are never customized.
namespace DevExpress.XtraBars
{
	public class BarOptions
	{
		public bool AllowQuickCustomization { get; set; }

		public bool DisableCustomization { get; set; }

		public bool DrawDragBorder { get; set; }

		public bool MultiLine { get; set; }

		public bool RotateWhenVertical { get; set; }

		public bool UseWholeRow { get; set; }
	}
}
