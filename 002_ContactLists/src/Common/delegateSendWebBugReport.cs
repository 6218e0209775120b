namespace Common
{
	public delegate void delegateSendWebBugReport();
}
