/*
 * Declares DatabaseExplorerDlg in Common as a class with no members.
 */
namespace Common
{
	public class DatabaseExplorerDlg
	{
	}
}
