using System;
using System.IO;

namespace Network.SMTP
{
	/// <summary>
	/// Mails the program's log and settings (and the error text, when there is one) to the
	/// support address, with the settings that Sender holds.
	/// </summary>
	public class Reports
	{
		public static void SendBugReport(string tempFolder, string logFile, string settingsFile)
		{
			SendBugReport(tempFolder, logFile, settingsFile, null);
		}

		/// <summary>
		/// Each file is attached from a copy in tempFolder, because the program keeps the log
		/// database open; a file that does not exist is left out. A report that the server does
		/// not take is told in an error message.
		/// </summary>
		public static void SendBugReport(string tempFolder, string logFile, string settingsFile, string errorFile)
		{
			string support = Responder.m.SupportEmail;
			CDO.Message message = new CDO.Message();
			message.From = support;
			message.To = support;
			message.Subject = "Bug report: " + Responder.m.EditionName;
			message.TextBody = "The log and the settings of the program are attached.\r\n";

			foreach (string file in new string[] { logFile, settingsFile, errorFile })
			{
				if (file == null || !File.Exists(file))
					continue;
				string copy = tempFolder + "\\" + file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
				if (copy == file)
				{
					message.AddAttachment(file);
					continue;
				}
				File.Copy(file, copy, true);
				message.AddAttachment(copy);
				File.Delete(copy);
			}

			SMTPTask task = new SMTPTask();
			task.From = support;
			task.Rcpt = support;
			task.DomainForHELO = Common.EmailTools.GetDomain(support);
			task.Message = message.Data;
			Sender.Send(Sender.smtpSettings, task);
			if (task.Reply.Code != "250")
				Common.Dialogs.Error(string.Format("The bug report was not sent: {0} {1}", task.Reply.Code, task.Reply.Message));
		}
	}
}
