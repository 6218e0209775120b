// Stands in for DevExpress EditorButtonCollection (not served): an editor's buttons; a combo box shows its own drop-down button.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
	public class EditorButtonCollection
	{
		private ArrayList buttons = new ArrayList();

		public void AddRange(EditorButton[] buttons)
		{
			this.buttons.AddRange(buttons);
		}
	}
}
