// Stands in for DevExpress RibbonPage (not served): a page of groups; its groups show once it is in a ribbon.
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
	public class RibbonPage : Component
	{
		private RibbonPageGroupCollection groups;
		internal RibbonControl Ribbon;

		public RibbonPage()
		{
			groups = new RibbonPageGroupCollection(this);
		}

		public string Name { get; set; }

		public string Text { get; set; }

		public RibbonPageGroupCollection Groups
		{
			get { return groups; }
		}
	}
}
