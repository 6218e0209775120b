/*
 * Declares an empty EmailMessageDlg class that has no members.
 */
namespace Responder
{
	public class EmailMessageDlg
	{
	}
}
