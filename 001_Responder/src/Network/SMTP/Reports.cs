using System;
using System.IO;
using System.Windows.Forms;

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
		/// database open; a file that does not exist is left out. Throws when the server does not take the
		/// report.
		/// </summary>
		public static void SendBugReport(string tempFolder, string logFile, string settingsFile, string errorFile)
		{
			string support = Responder.m.SupportEmail;
			CDO.Message message = new CDO.Message();
			message.From = support;
			message.To = support;
			message.Subject = "Bug report: " + Application.ProductName + " " + Application.ProductVersion;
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
				throw new Exception(string.Format("The bug report was not sent: {0} {1}", task.Reply.Code, task.Reply.Message));
		}
	}
}
