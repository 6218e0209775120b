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
				string text;
				switch (condition.field)
				{
					case "From": text = email.From; break;
					case "To": text = email.Message.To; break;
					case "Subject": text = email.Subject; break;
					default: text = email.Body; break;
				}
				// Contains is the only type: the word is looked for in the field, ignoring case.
				if (str.con(text, condition.word))
					return true;
			}
			return false;
		}
	}
}
