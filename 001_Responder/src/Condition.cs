using System;

namespace Responder
{
	/// <summary>
	/// One rule of an autoresponder's opt-in or opt-out conditions: the mail field (From, To,
	/// Subject or Body) and the word it must hold.
	/// </summary>
	[Serializable]
	public class Condition
	{
		public ConditionType Type;
		public string field;
		public string word;
	}
}
