// Stands in for Outlook's AddressEntry (COM): one contact with an Internet (SMTP) address; it is no distribution list, so it
// has no members.
using System;

namespace Outlook
{
	public class AddressEntry
	{
		internal AddressEntry(string name, string address)
		{
			Name = name;
			Address = address;
			Type = "SMTP";
		}

		public string Address { get; set; }
		public AddressEntries Members { get { return null; } }
		public string Name { get; set; }
		public string Type { get; set; }
	}
}
