// Stands in for Outlook's AddressList (COM): a named address list and its entries.
using System;

namespace Outlook
{
	public class AddressList
	{
		readonly AddressEntries entries = new AddressEntries();

		internal AddressList(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public AddressEntries AddressEntries { get { return entries; } }
	}
}
