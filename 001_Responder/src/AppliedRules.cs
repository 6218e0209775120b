/*
 * Typed ArrayList of AppliedRule items that is serialized along with them.
 */
using System;
using System.Security.Permissions;
using System.Collections;

namespace Responder
{
	//***********************************************************************
	/// <summary>
	/// Summary description for AppliedRules.
	/// </summary>
	[Serializable()]
	public class AppliedRules : ArrayList
	{
		public new AppliedRule this[int idx]
		{
			get 
			{ 
				// The cast throws InvalidCastException if a non-AppliedRule item was stored
				// through the base ArrayList.Add(object), which stays reachable beside this Add
				// overload.
				return (AppliedRule)base[idx];
			}
			set 
			{ 
				base[idx] = value;
			}
		}

		public void Add( AppliedRule item )
		{
			base.Add(item);
		}
	}

}
