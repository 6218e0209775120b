// Stands in for DevExpress EditorButton (not served): a button of an editor, of a predefined kind.
namespace DevExpress.XtraEditors.Controls
{
	public class EditorButton
	{
		internal ButtonPredefines Kind;

		public EditorButton(ButtonPredefines kind)
		{
			Kind = kind;
		}
	}
}
