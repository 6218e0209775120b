/*
 * A callback shape taking three strings: source, action and text.
 */
namespace Common
{
	public delegate void delegateWriteToLog(string source, string action, string text);
}
