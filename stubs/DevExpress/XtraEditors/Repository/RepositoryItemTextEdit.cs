// Stands in for DevExpress RepositoryItemTextEdit (not served): the settings of a text editor.
namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemTextEdit : RepositoryItem
	{
	}
}
