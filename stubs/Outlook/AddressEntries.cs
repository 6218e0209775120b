// Stands in for Outlook's AddressEntries collection (COM): the entries of an address list, numbered from 1.
using System;
using System.Collections;

namespace Outlook
{
	public class AddressEntries
	{
		readonly ArrayList entries = new ArrayList();

		internal void Add(AddressEntry entry)
		{
			entries.Add(entry);
		}

		public int Count { get { return entries.Count; } }

		public AddressEntry Item(object Index)
		{
			return (AddressEntry)entries[Convert.ToInt32(Index) - 1];
		}
	}
}
