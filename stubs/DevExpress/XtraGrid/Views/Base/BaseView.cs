// Stands in for DevExpress BaseView (not served): the view through which a grid shows its data.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		internal GridControl Grid;

		public string Name { get; set; }

		public GridControl GridControl
		{
			get { return Grid; }
			set
			{
				if (Grid == value)
				{
					return;
				}
				Grid = value;
				if (value != null)
				{
					value.MainView = this;
					OnAttach();
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		internal virtual void OnAttach()
		{
		}
	}
}
