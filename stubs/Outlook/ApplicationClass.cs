// Stands in for Outlook's Application coclass (COM): no Outlook runs; its address book is the plain text file that the
// environment variable OUTLOOK_CONTACTS names. A line "[name]" starts an address list (the lines before any are the list
// "Contacts"), every other line not blank is one contact: "Name <address>" or the address alone.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Outlook
{
	public class ApplicationClass : Application
	{
		readonly NameSpace session = new NameSpace();

		public ApplicationClass()
		{
			string fileName = Environment.GetEnvironmentVariable("OUTLOOK_CONTACTS");
			if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				throw new COMException("Outlook is not installed here: OUTLOOK_CONTACTS names no contacts file.");
			AddressList list = null;
			foreach (string line in File.ReadAllLines(fileName))
			{
				Match section = Regex.Match(line, @"^\s*\[(.*)\]\s*$");
				if (section.Success || list == null)
				{
					list = new AddressList(section.Success ? section.Groups[1].Value : "Contacts");
					session.AddressLists.Add(list);
				}
				string[] contact = WABHelper.WABAccess.Contact(line);
				if (!section.Success && contact != null)
				{
					list.AddressEntries.Add(new AddressEntry(contact[0], contact[1]));
				}
			}
		}

		public virtual NameSpace Session { get { return session; } }

		/// <summary>
		/// No Outlook process was started, so there is none to end.
		/// </summary>
		public virtual void Quit()
		{
		}
	}
}
