using System;
using System.Threading;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Reports the program's failures. Each one is written to the log (handlerWriteToLog) and
	/// reported (handlerSendAlertReport, handlerSendErrorReport). An error is shown in ErrorDlg and
	/// waits for the user; an alert, a failure the program carries on after, is shown as a warning.
	/// They are shown over the program's windows, on their thread; with no window open the log
	/// alone keeps them.
	/// </summary>
	public class ExMgr
	{
		public static delegateSendWebBugReport handlerSendAlertReport;
		public static delegateSendWebBugReport handlerSendErrorReport;
		public static event delegateWriteToLog handlerWriteToLog;

		public static void Alert(Exception e)
		{
			// A thread aborted by its wizard's Cancel is no failure.
			if (e is ThreadAbortException) return;
			Report("Alert", e.Message, e, handlerSendAlertReport);
			Show(delegate { Dialogs.Warning(e.Message); }, false);
		}

		public static void Error(Exception e)
		{
			Error(e.Message, e);
		}

		public static void Error(string message, Exception e)
		{
			if (e is ThreadAbortException) return;
			Report("Error", message, e, handlerSendErrorReport);
			Show(delegate
			{
				using (ErrorDlg dlg = new ErrorDlg()) dlg.Open(message, e);
			}, true);
		}

		public static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Error(e.Exception);
		}

		public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Error((Exception) e.ExceptionObject);
		}

		private static void Report(string source, string message, Exception e, delegateSendWebBugReport handlerSendReport)
		{
			try
			{
				if (handlerWriteToLog != null) handlerWriteToLog(source, message, e.ToString());
				if (handlerSendReport != null) handlerSendReport(e);
			}
			catch
			{
				// A failure while recording a failure has nowhere left to be reported.
			}
		}

		private static void Show(MethodInvoker show, bool wait)
		{
			if (Application.OpenForms.Count == 0) return;
			Form owner = Application.OpenForms[0];
			try
			{
				if (!owner.InvokeRequired) show();
				else if (wait) owner.Invoke(show);
				else owner.BeginInvoke(show);
			}
			catch
			{
				// The window closed meanwhile; the log keeps the failure.
			}
		}
	}
}
