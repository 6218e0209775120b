// Stands in for the Windows Address Book helper (a wrapper over wab32): the address book file it opens is a plain text file,
// one contact a line, "Name <address>" or the address alone. GetProperty gives the current contact's "Name" or "Email".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace WABHelper
{
	public class WABAccess
	{
		List<string[]> contacts;
		int current;

		public void Open(string fileName)
		{
			contacts = new List<string[]>();
			current = 0;
			foreach (string line in File.ReadAllLines(fileName))
			{
				string[] contact = Contact(line);
				if (contact != null) contacts.Add(contact);
			}
		}

		/// <summary>
		/// The name and address of a contact line, "Name <address>" or the address alone (which is then its name too);
		/// null for a line that is no contact. The Outlook stand-in reads its contacts file the same way.
		/// </summary>
		internal static string[] Contact(string line)
		{
			Match contact = Regex.Match(line, @"^\s*(?:(.*?)\s*<([^>]*)>|(\S+))\s*$");
			if (!contact.Success) return null;
			string address = contact.Groups[2].Success ? contact.Groups[2].Value : contact.Groups[3].Value;
			return new string[] { contact.Groups[2].Success ? contact.Groups[1].Value : address, address };
		}

		public void Close()
		{
			contacts = null;
		}

		public uint Count { get { return (uint)contacts.Count; } }

		public string GetProperty(string name)
		{
			if (current >= contacts.Count) return null;
			if (name == "Name") return contacts[current][0];
			if (name == "Email") return contacts[current][1];
			return "";
		}

		public void MoveNext()
		{
			current++;
		}
	}
}
