/*
 * Declares an empty class with no members or behaviour.
 */
namespace Common
{
	public class TablesDlg
	{
	}
}
