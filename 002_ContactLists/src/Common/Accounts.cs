using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// The POP3 mailboxes of an autoresponder, saved with it.
	/// </summary>
	[Serializable]
	public class Accounts : ArrayList
	{
		public new Account this[int index]
		{
			get { return (Account)base[index]; }
		}
	}
}
