using System;
using System.Collections;
using Common;

namespace Responder
{
	/// <summary>
	/// An autoresponder's opt-in or opt-out conditions. A mail meets them when it meets any one;
	/// with no conditions, no mail does.
	/// </summary>
	[Serializable]
	public class Conditions : ArrayList
	{
		public bool CheckUp(Email email)
		{
			foreach (Condition condition in this)
			{
				// Contains is the only type: the word is looked for in the field, ignoring case.
				if (str.con(email.GetField(condition.field), condition.word))
					return true;
			}
			return false;
		}
	}
}
