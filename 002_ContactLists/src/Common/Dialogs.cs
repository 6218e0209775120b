using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// The program's message boxes and file selection. The ThreadSafe ones may be called from a
	/// worker thread: they show the message on the thread of owner.
	/// </summary>
	public class Dialogs
	{
		public static DialogResult Confirm(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
		}

		public static DialogResult Question(string text)
		{
			return MessageBox.Show(text, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static void Error(string text)
		{
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Warning(string text)
		{
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Information(string text)
		{
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void FileNotExist(string fileName)
		{
			Error(string.Format("File '{0}' does not exist.", fileName));
		}

		/// <summary>
		/// Returns the chosen file, or null when the dialog is cancelled.
		/// </summary>
		public static string SelectFile(string filter)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = filter;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
			}
		}

		/// <summary>
		/// Returns the file to save to, or null when the dialog is cancelled.
		/// </summary>
		public static string SelectFileForSave(string filter, string title)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = filter;
				dialog.Title = title;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
			}
		}

		public static void ThreadSafeError(Control owner, string text)
		{
			ThreadSafeShow(owner, text, MessageBoxIcon.Error);
		}

		public static void ThreadSafeWarning(Control owner, string text)
		{
			ThreadSafeShow(owner, text, MessageBoxIcon.Warning);
		}

		public static void ThreadSafeInformation(Control owner, string text)
		{
			ThreadSafeShow(owner, text, MessageBoxIcon.Information);
		}

		private static void ThreadSafeShow(Control owner, string text, MessageBoxIcon icon)
		{
			if (owner.InvokeRequired)
			{
				owner.Invoke(new MethodInvoker(delegate { ThreadSafeShow(owner, text, icon); }));
				return;
			}
			MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, icon);
		}
	}
}
