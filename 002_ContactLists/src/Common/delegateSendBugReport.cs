/*
 * A callback shape taking a message string and a description string.
 */
namespace Common
{
	public delegate void delegateSendBugReport(string message, string description);
}
