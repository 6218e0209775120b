using System;
using System.Collections;
using System.IO;

namespace Responder
{
	/// <summary>
	/// The names of the stored templates, sorted. A template is the folder Folders.Templates\&lt;name&gt; holding
	/// Message.htm and the pictures beside it: the same as the html folder of a message, so the message editor
	/// writes both the same way, and a message can start from a template's page.
	/// </summary>
	public class Templates : ArrayList
	{
		public void Init()
		{
			Clear();
			foreach (string dirName in Directory.GetDirectories(Folders.Templates))
			{
				Add(Path.GetFileName(dirName));
			}
			Sort(StringComparer.CurrentCultureIgnoreCase);
		}

		public string GetDirName(string name)
		{
			return Folders.Templates + "\\" + name;
		}

		public string GetFileName(string name)
		{
			return GetDirName(name) + "\\" + Common.HTMLBuilder.FileName;
		}

		/// <summary>
		/// A new, empty template, named "Template N" with the first N free.
		/// </summary>
		public string New()
		{
			int i = 1;
			while (Directory.Exists(GetDirName("Template " + i))) i++;
			string name = "Template " + i;
			Directory.CreateDirectory(GetDirName(name));
			File.WriteAllText(GetFileName(name), "");
			Add(name);
			Sort(StringComparer.CurrentCultureIgnoreCase);
			return name;
		}

		/// <summary>
		/// Throws when the new name is taken or can't name a folder; the template then keeps its name.
		/// </summary>
		public void Rename(string name, string newName)
		{
			if (newName.Trim().Length == 0 || newName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || newName.IndexOf('\\') >= 0)
				throw new ArgumentException(string.Format("'{0}' can not name a template.", newName));
			if (Directory.Exists(GetDirName(newName)))
				throw new ArgumentException(string.Format("A template named '{0}' exists already.", newName));
			Directory.Move(GetDirName(name), GetDirName(newName));
			this[IndexOf(name)] = newName;
			Sort(StringComparer.CurrentCultureIgnoreCase);
		}

		public void Delete(string name)
		{
			Directory.Delete(GetDirName(name), true);
			Remove(name);
		}
	}
}
