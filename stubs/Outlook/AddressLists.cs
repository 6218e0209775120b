// Stands in for Outlook's AddressLists collection (COM): the address lists of a session, numbered from 1.
using System;
using System.Collections;

namespace Outlook
{
	public class AddressLists
	{
		readonly ArrayList lists = new ArrayList();

		internal void Add(AddressList list)
		{
			lists.Add(list);
		}

		public int Count { get { return lists.Count; } }

		public AddressList Item(object Index)
		{
			return (AddressList)lists[Convert.ToInt32(Index) - 1];
		}
	}
}
