// Stands in for Outlook's _NameSpace interface (COM): the address lists of a session.
using System;

namespace Outlook
{
	public interface _NameSpace
	{
		AddressLists AddressLists { get; }
	}
}
