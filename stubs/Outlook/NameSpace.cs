// Stands in for Outlook's NameSpace (COM): the session's address lists.
using System;

namespace Outlook
{
	public class NameSpace
	{
		readonly AddressLists addressLists = new AddressLists();

		public AddressLists AddressLists { get { return addressLists; } }
	}
}
